/*
 * Activates every direct child of its object on awake; grandchildren keep their own active state.
 */
using UnityEngine;

public class EnableChildrenOnAwake : MonoBehaviour
{
    private void Awake()
    {
        for (int i = 0; i < transform.childCount; ++i)
        {
            transform.GetChild(i).gameObject.SetActive(true);
        }
    }
}
