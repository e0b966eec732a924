using UnityEngine;

public static class Vector3Extension
{
    public static readonly Vector3 one = new Vector3(1f, 1f, 1f);
    public static readonly Vector3 zero = new Vector3(0f, 0f, 0f);

    public static Vector3 NewZ(this Vector3 v, float z)
    {
        return new Vector3(v.x, v.y, z);
    }
}
