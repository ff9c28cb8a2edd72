/*
 * Unit axis vectors for slide directions, plus Custom, which normalizes the given components; an
 * all-zero input yields the zero vector.
 */
using UnityEngine;

public static class Direction {
    public static Vector3 Up { get { return new Vector3(0, 1.0f, 0); } }
    public static Vector3 Down { get { return new Vector3(0, -1.0f, 0); } }
    public static Vector3 Right { get { return new Vector3(1.0f, 0, 0); } }
    public static Vector3 Left { get { return new Vector3(-1.0f, 0, 0); } }
    public static Vector3 None { get { return Vector3.zero; } }

    public static Vector3 Custom(float x, float y = 0, float z = 0)
    {
        return new Vector3(x, y, z).normalized;
    }
}
