/*
 * Drives an intro camera along a spawn point's trajectory points, then removes itself. Nothing
 * moves until SetSpawnPointID finds the spawn point, sums the segment durations and asks for a
 * reset. Each Update finds the segment for the elapsed time and eases its local progress. It then
 * places the camera on a cubic curve through neighbouring points, looking along a slerped
 * rotation. The last segment ends at the spawn point's own transform. Once the elapsed time
 * reaches the total, the component destroys itself.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class IntroCameraController : CameraController
{
    private float m_time;
    private float m_duration;
    private SpawnPoint m_spawnPoint;
    private bool m_enabled;
    private bool m_needReset;

    private void OnEnable()
    {
        Priority = 100;
        Weight = 1;
        Enable();
    }

    private void OnDisable()
    {
        Disable();
    }

    private void Update()
    {
        if (!m_enabled)
            return;

        if (m_time >= m_duration)
        {
            // Destroys only this component, not the camera object; OnDisable then runs Disable.
            Destroy(this);
            return;
        }

        List<SpawnPoint.TrajectoryPoint> points = m_spawnPoint.SpawnCameraTrajectoryPoints;

        float time = m_time;
        int fromIndex = 0;
              
        // Subtracts whole segment durations until the remainder fits, leaving time local to
        // segment fromIndex. With durations 1 and 2 and m_time 1.5, fromIndex is 1 and t is 0.25.
        for (fromIndex = 0; fromIndex < points.Count; ++fromIndex)
        {
            if (time < points[fromIndex].duration)
                break;

            time -= points[fromIndex].duration;
        }
            
        float t = time / points[fromIndex].duration;

        switch (points[fromIndex].transition)
        {
            case SpawnPoint.TrajectoryPoint.Transition.CUBIC_IN:
                t = Maths.tweenCubicIn(0, 1, t, 1);
                break;
            case SpawnPoint.TrajectoryPoint.Transition.CUBIC_OUT:
                t = Maths.tweenCubicIn(0, 1, t, 1);
                break;
            case SpawnPoint.TrajectoryPoint.Transition.CUBIC_INOUT:
                t = Maths.tweenCubicInOut(0, 1, t, 1);
                break;
            default:
                break;
        }

        // Control points are trajectory points fromIndex-1 to fromIndex+2, clamped, so the curve
        // runs from point fromIndex to the next one.
        Vector3 p = cmr(
                cmrPoint(0, fromIndex),
                cmrPoint(1, fromIndex),
                cmrPoint(2, fromIndex),
                cmrPoint(3, fromIndex),
                t
            );

        Quaternion q = Quaternion.Slerp(
                rotPoint(0, fromIndex),
                rotPoint(1, fromIndex),
                t
            );

        PositionTarget = p;
        // The look target is one unit ahead along the interpolated rotation.
        LookAtTarget = p + q * Vector3.forward;

        m_time += Time.deltaTime;

        // Reset runs only after the new path's first targets are set, on the first Update after
        // SetSpawnPointID.
        if (m_needReset)
        {
            Reset();
            m_needReset = false;
        }
    }

    /// <summary>
    /// Evaluates the uniform Catmull-Rom cubic: it returns p1 at t 0 and p2 at t 1, with p0 and p3
    /// shaping the tangents.
    /// </summary>
    private Vector3 cmr(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t)
    {
        float t2 = t * t;
        Vector3 a = -0.5f * p0 + 1.5f * p1 - 1.5f * p2 + 0.5f * p3;
        Vector3 b = p0 - 2.5f * p1 + 2f * p2 - 0.5f * p3;
        Vector3 c = -0.5f * p0 + 0.5f * p2;
        Vector3 d = p1;
        return a * t * t2 + b * t2 + c * t + d;
    }

    private int pointIndex(int index, int step)
    {
        List<SpawnPoint.TrajectoryPoint> points = m_spawnPoint.SpawnCameraTrajectoryPoints;

        // step is the segment and index the offset, so offsets 0 to 3 give points step-1 to
        // step+2. Out-of-range values clamp to 0 or Count, and Count stands for the spawn point
        // itself. With 3 points and segment 2, the indices are 1, 2, 3 and 4 clamped to 3.
        int i = index + step - 1;

        if (i < 0)
            i = 0;

        if (i > points.Count)
            i = points.Count;

        return i;
    }

    private Vector3 cmrPoint(int index, int step)
    {
        List<SpawnPoint.TrajectoryPoint> points = m_spawnPoint.SpawnCameraTrajectoryPoints;

        int i = pointIndex(index, step);

        return (i != points.Count) ? points[i].position.transform.position : m_spawnPoint.transform.position;
    }

    private int rotIndex(int index, int step)
    {
        List<SpawnPoint.TrajectoryPoint> points = m_spawnPoint.SpawnCameraTrajectoryPoints;

        // Rotation uses points step and step+1 with the same clamping, matching the segment's two
        // position endpoints.
        int i = index + step;

        if (i < 0)
            i = 0;

        if (i > points.Count)
            i = points.Count;

        return i;
    }

    private Quaternion rotPoint(int index, int step)
    {
        List<SpawnPoint.TrajectoryPoint> points = m_spawnPoint.SpawnCameraTrajectoryPoints;

        int i = rotIndex(index, step);

        return (i != points.Count) ? points[i].position.transform.rotation : m_spawnPoint.transform.rotation;
    }

    public void SetSpawnPointID(uint id)
    {
        m_spawnPoint = SpawnPoint.FindByID(id);

        m_enabled = true;

        recomputeDuration();

        m_needReset = true;
    }

    private void recomputeDuration()
    {
        // Total length is the sum of segment durations, so durations 1 and 2 give 3 seconds.
        m_duration = 0;

        for (int i = 0; i < m_spawnPoint.SpawnCameraTrajectoryPoints.Count; ++i)
        {
            m_duration += m_spawnPoint.SpawnCameraTrajectoryPoints[i].duration;
        }
    }

}
