/*
 * Snaps the object's height each frame to the water surface under it and optionally aligns its up
 * axis with the surface normal; it is skipped while no water instance exists.
 */
using UnityEngine;

public class FollowWater : MonoBehaviour {

    public bool m_useWaterNormal;

	// Update is called once per frame
	void Update ()
    {
        if (SingletonBehaviour<SubdivisionWater>.Instance == null) return;

        Vector3 pos = transform.position;
        pos.y = SingletonBehaviour<SubdivisionWater>.Instance.SampleHeight(pos.x, pos.z);
        transform.position = pos;

        if (m_useWaterNormal)
        {
            transform.up = SingletonBehaviour<SubdivisionWater>.Instance.Normal(pos.x, pos.z);
        }
    }
}
