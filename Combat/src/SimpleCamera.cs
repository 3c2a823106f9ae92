/*
 * Controllers register themselves, and the list keeps their registration order, so SelectCurrent
 * can break ties by recency. LateUpdate advances the shaker, eases PositionCurrent and
 * LookAtCurrent toward the current controller's targets, and then Apply writes the shaken position
 * and the rotation to the transform. Reset and DirectRotate set the current values directly and
 * apply them immediately. With no controller the camera holds its place but still shakes.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The combat camera rig. Each frame it eases its position and look-at point toward the targets of
/// the enabled CameraController with the highest Priority (the newest of equals) and adds the
/// shake of explosions nearby.
/// </summary>
public class SimpleCamera : SingletonBehaviour<SimpleCamera>
{
    List<CameraController> m_controllers = new List<CameraController>();
    CameraController m_current;
    /// <summary>
    /// SmoothDamp velocities carried between frames; Reset zeroes them so easing restarts from
    /// rest.
    /// </summary>
    Vector3 m_positionVelocity;
    Vector3 m_lookAtVelocity;
    Camera m_camera;

    public float PositionSmoothTime { get; set; }
    public float LookAtSmoothTime { get; set; }
    public Vector3 PositionCurrent { get; private set; }
    public Vector3 LookAtCurrent { get; private set; }

    CameraShaker m_shaker = new CameraShaker();
    public CameraShaker Shaker { get { return m_shaker; } }

    public Camera Camera
    {
        get
        {
            if (m_camera == null)
            {
                // Looked up on first use; Unity's null check fetches it again if the cached camera
                // was destroyed.
                m_camera = GetComponentInChildren<Camera>();
            }
            return m_camera;
        }
    }

    public void OnAddCameraController(CameraController controller)
    {
        // Removing first moves a controller that is already present to the end instead of adding
        // it twice, which makes it the newest for ties.
        m_controllers.Remove(controller);
        m_controllers.Add(controller);
        SelectCurrent();
    }

    public void OnRemoveCameraController(CameraController controller)
    {
        m_controllers.Remove(controller);
        SelectCurrent();
    }

    public void OnCameraControllerChange(CameraController controller)
    {
        SelectCurrent();
    }

    void SelectCurrent()
    {
        m_current = null;
        foreach (var controller in m_controllers)
        {
            // Using >= lets later entries win ties. For priorities [2, 5, 5] the third controller
            // is chosen; an empty list leaves m_current null.
            if (m_current == null || controller.Priority >= m_current.Priority)
            {
                m_current = controller;
            }
        }
    }

    /// <summary>
    /// Jumps to the current controller's targets without easing.
    /// </summary>
    public void ResetCurrent()
    {
        if (m_current != null)
        {
            Reset(m_current.LookAtTarget, m_current.PositionTarget);
        }
    }

    public void Reset(Vector3 lookAt, Vector3 position)
    {
        LookAtCurrent = lookAt;
        PositionCurrent = position;
        m_positionVelocity = Vector3.zero;
        m_lookAtVelocity = Vector3.zero;
        Apply();
    }

    /// <summary>
    /// Turns the camera by angle degrees about axis through pivot at once.
    /// </summary>
    public void DirectRotate(float angle, Vector3 axis, Vector3 pivot)
    {
        Quaternion q = Quaternion.AngleAxis(angle, axis);
        // Both points turn about the same pivot, so the view direction turns with them. The
        // SmoothDamp velocities are kept.
        PositionCurrent = pivot + q * (PositionCurrent - pivot);
        LookAtCurrent = pivot + q * (LookAtCurrent - pivot);
        Apply();
    }

    void LateUpdate()
    {
        m_shaker.Update();
        if (m_current != null)
        {
            PositionCurrent = Vector3.SmoothDamp(PositionCurrent, m_current.PositionTarget, ref m_positionVelocity, PositionSmoothTime);
            LookAtCurrent = Vector3.SmoothDamp(LookAtCurrent, m_current.LookAtTarget, ref m_lookAtVelocity, LookAtSmoothTime);
        }
        Apply();
    }

    void Apply()
    {
        // The shake offset goes only to the transform and is never stored in PositionCurrent, so
        // it does not build up over frames.
        Vector3 position = PositionCurrent + m_shaker.Apply(PositionCurrent, 0f);
        transform.position = position;
        // LookRotation needs a nonzero direction; when the points coincide, the previous rotation
        // is kept.
        if (LookAtCurrent != position)
        {
            transform.rotation = Quaternion.LookRotation(LookAtCurrent - position, m_current != null ? m_current.CameraUp : Vector3.up);
        }
    }
}
