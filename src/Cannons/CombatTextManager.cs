/*
 * Shows floating combat text from a fixed ring of text instances created in Awake. The static
 * ShowText delegate is pointed at this manager so other code can call it. Each call reuses the
 * next instance in turn, so once the ring wraps, a text still on screen is taken over.
 */
using UnityEngine;

using UnityEngine.UI;

public delegate void CombatTextManagerEvent( string text, Vector2 position, CombatTextManager.TextColorSet colorSet);

public class CombatTextManager : MonoBehaviour {

	public enum TextColorSet {
		Damage,
		AssistDamage,
		Currency
	}

	public static CombatTextManagerEvent ShowText;

	public int instanceCount;

	public UIText[] textInstances;

	public Color32[] damageColorSet;
	public Color32[] assistDamageColorSet;
	public Color32[] currencyColorSet;

	private int instanceIndex = 0;

	void Awake() {
		textInstances = new UIText[instanceCount];

		GameObject textPrefab = Resources.Load<GameObject>("UI/DamageText");
		for(int i = 0; i < instanceCount; i++) {
			GameObject instance = Instantiate( textPrefab );
			instance.transform.SetParent( transform );
			instance.transform.localScale = Vector3.one;

			textInstances[i] = instance.GetComponent<UIText>();
		}

        // Assigning rather than adding replaces any earlier handler, so the last manager to wake
        // receives every call.
        ShowText = SpawnText;
	}


	public void SpawnText(string text, Vector2 position, CombatTextManager.TextColorSet colorSet) {
		UIText textInstance = textInstances[instanceIndex];
		textInstance.Show();
		textInstance.SetText( text );
		// Text starts up to 0.7 to either side, rises at 8, is pulled down at 12, and fades over 1
		// second.
		textInstance.SetPosition( position + Vector2.right * Random.Range(-0.7f,0.7f) );
		textInstance.SetVelocity( Direction.Up * 8f );
		textInstance.SetAcceleration( Direction.Down * 12f );
		textInstance.StartFadeOut( 1.0f );

		switch(colorSet) {

			case CombatTextManager.TextColorSet.Damage:
				// Each color set needs at least three entries: two gradient colors and an outline
				// color.
				textInstance.SetGradient( damageColorSet[0], damageColorSet[1] );
				textInstance.SetOutline( damageColorSet[2] );
			break;

			case CombatTextManager.TextColorSet.AssistDamage:
				textInstance.SetGradient( assistDamageColorSet[0], assistDamageColorSet[1] );
				textInstance.SetOutline( assistDamageColorSet[2] );
			break;

			case CombatTextManager.TextColorSet.Currency:
				textInstance.SetGradient( currencyColorSet[0], currencyColorSet[1] );
				textInstance.SetOutline( currencyColorSet[2] );
			break;

		}

		// The cursor wraps to 0 after the last instance.
		if(instanceIndex < textInstances.Length-1) {
			instanceIndex++;
		} else {
			instanceIndex = 0;
		}
	}

}
