using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A place on a map where a boat enters the match, with the camera flight that shows its arrival.
/// </summary>
public class SpawnPoint : MonoBehaviour
{
    /// <summary>
    /// One stop of the intro camera: where it is (the object's position and rotation), how long the
    /// segment from it takes and how that time is eased.
    /// </summary>
    [Serializable]
    public class TrajectoryPoint
    {
        public enum Transition
        {
            LINEAR,
            CUBIC_IN,
            CUBIC_OUT,
            CUBIC_INOUT
        }

        public GameObject position;
        public float duration = 1f;
        public Transition transition;
    }

    // The id the server's NewBoat names.
    public uint m_id;
    public List<TrajectoryPoint> SpawnCameraTrajectoryPoints = new List<TrajectoryPoint>();

    /// <summary>
    /// The active spawn point with this id, or null when the map has none.
    /// </summary>
    public static SpawnPoint FindByID(uint id)
    {
        foreach (var point in FindObjectsOfType<SpawnPoint>())
        {
            if (point.m_id == id)
            {
                return point;
            }
        }
        return null;
    }
}
