/*
 * Turns the object to face the direction it moved since the previous frame. When it has not moved,
 * it keeps its last rotation.
 */
using UnityEngine;

public class AlignToMovementDirection : MonoBehaviour
{
    Vector3 m_oldPosition;

    void Start()
    {
        m_oldPosition = transform.position;
    }

    void Update()
    {
        Vector3 newPosition = transform.position;
        Vector3 movementDirection = newPosition - m_oldPosition;
        m_oldPosition = newPosition;

        if ( movementDirection.sqrMagnitude > 0 )
        {
            transform.LookAt( newPosition + movementDirection.normalized );
        }
    }
}
