using UnityEngine;
using Ocean;
using Ocean.Framework;

/// <summary>
/// Copies only position, never rotation, and does nothing while Boat is null.
/// </summary>
public class ShipFollower : MonoBehaviour
{
    public Boat Boat { get; set; }

    void Update()
    {
        if (Boat != null)
        {
            Vector3 targetPosition = Boat.MeshRoot.transform.position;
            transform.position = targetPosition;
        }
    }
}
