/*
 * Projects a 3D Unity vector onto the xz-plane, discarding its height.
 */
using UnityEngine;

public static class PlaneUtil
{
    public static PlaneVector ToPlane(this Vector3 vec)
    {
        return new PlaneVector(vec.x, vec.z);
    }
}
