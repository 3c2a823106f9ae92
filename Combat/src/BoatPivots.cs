/*
 * Holds two transforms, m_high and m_low, for other components to read.
 */
using UnityEngine;

public class BoatPivots : MonoBehaviour
{
    public Transform m_high;
    public Transform m_low;
}
