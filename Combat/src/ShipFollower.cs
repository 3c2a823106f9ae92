/*
 * Each frame moves this object to the boat mesh's position; it does nothing while Boat is null.
 */
using UnityEngine;
using Ocean;
using Ocean.Framework;

public class ShipFollower : MonoBehaviour
{
    public Boat Boat { get; set; }

    void Update()
    {
        if (Boat != null)
        {
            transform.position = Boat.MeshRoot.transform.position;
        }
    }
}
