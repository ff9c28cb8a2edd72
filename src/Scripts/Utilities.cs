/*
 * Collects shared helpers: short number formatting with K, M, B, T and doubled-letter suffixes,
 * unclamped interpolation, null and resource checks that log errors, a raycast that draws its
 * result, and a coroutine that runs an action after a delay.
 */
using UnityEngine;
using System.Collections;

public static class Utilities {

	/// <summary>
	/// The entry at index n stands for a power of 1000 to the n, matching the three-digit groups
	/// counted in FormatNumber.
	/// </summary>
	static string[] numberSuffix = {
		"",
		"K",
		"M",
		"B",
		"T",
		"aa",
		"bb",
		"cc",
		"dd",
		"ee",
		"ff",
		"gg",
		"hh",
		"ii",
		"jj",
		"kk",
		"ll",
		"mm",
		"nn",
		"oo",
		"pp",
		"qq",
		"rr",
		"ss",
		"tt",
		"uu",
		"vv",
		"ww",
		"xx",
		"yy",
		"zz"
	};

	public static string FormatNumber(float number, bool useDot = true) {
		// Below 10 with useDot, one decimal is shown; otherwise the cast to ulong drops the
		// fraction.
		if( number < 10 && useDot )
			return number.ToString("N1");
		return FormatNumber( (ulong)number );
	}

	public static string FormatNumber(int number) {
		return FormatNumber( (ulong)number );
	}

	public static string FormatNumber(ulong number) {
		string numberString = number.ToString();
		int length = numberString.Length;
		if(length > 3) {
			// A 7-digit number like 1234567 gives index 2 ("M"), prefix "1" and next digit "2", so
			// "1.2M", while 1000 gives "1.0K".
			int suffixIndex = (length-1) / 3;
			
			string suffix = numberSuffix[suffixIndex];

			string prefix = numberString.Remove(numberString.Length - 3 * suffixIndex);
			
			string dotSegment = numberString.Remove(0, prefix.Length).Remove(1);
			
            return ( prefix ) + "." + dotSegment + suffix;
		}
		else {
			return numberString;
		}
	}


    /// <summary>
    /// Unclamped LERP that returns a at t=0.0, b at t=1.0 and -b at t=-1.0
    /// </summary>
    /// <param name="a">Vector at t=0.0</param>
    /// <param name="b">Vector at t=1.0</param>
    /// <param name="t">Position between a,b | t=-1.0 => (-)b, t=0.0 => a, t=1.0 => b</param>
    public static Vector2 UnclampedLerp( Vector2 a, Vector2 b, float t ) {
        if( t == 0.0f ) {
            return a;
        }
        else if( t == 1.0f ) {
            return b;
        }
        else if( t == -1.0f ) {
            return -b;
        }

        // Apart from the three exact t values above, the result is ordinary linear interpolation
        // that may go past a or b.
        return a + ( b - a ) * t;
    }

    public static float UnclampedLerp( float a, float b, float t ) {
        if( t == 0.0f ) {
            return a;
        }
        else if( t == 1.0f ) {
            return b;
        }
        else if( t == -1.0f ) {
            return -b;
        }

        return a + ( b - a ) * t;
    }

    public static bool CheckNull(Object obj, string name ) {
		if( obj == null) {
			Debug.LogError(name + " is missing, expect stuff to blow up soon.");
			return false;
		}
		return true;
	}

    public static RaycastHit2D Raycast2DDraw( Vector2 origin, Vector2 direction, float distance, int layerMask ) {

        RaycastHit2D raycast2D = Physics2D.Raycast( origin, direction, distance, layerMask );

        // A hit draws a red line to the hit point, and a miss draws a green line over the full
        // distance.
        if(raycast2D.collider) {
            Debug.DrawLine( origin, raycast2D.point, Color.red );
        } else {
            Debug.DrawLine( origin, origin + direction * distance, Color.green );
        }

        return raycast2D;
    }
	
	public static GameObject LoadGameObject(string path) {
		GameObject result = Resources.Load<GameObject>(path);
		// Returns null after logging the full path, so callers only need a null check.
		if(result == null) {
			Debug.LogError("Couldn't load resource at path 'Resources/" + path + "'.");
			return null;
		}

		return result;
	}

	/// <summary>
	/// Runs only when started with StartCoroutine, and the action fires after delay seconds of
	/// scaled time.
	/// </summary>
	public static IEnumerator ScheduleAction(ScheduledAction action, float delay) {
		yield return new WaitForSeconds( delay );
		action();
	}

}
