/*
 * Base for camera controllers managed by SimpleCamera. Subclasses set the position, look-at and up
 * targets, plus a weight. Enable and Disable register or unregister the controller, and every
 * Priority assignment notifies SimpleCamera so it can re-evaluate. Each call is skipped when no
 * SimpleCamera instance exists, except Reset.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {
    public Vector3 PositionTarget { get; set; }
    public Vector3 LookAtTarget { get; set; }
    private Vector3 m_cameraUp = Vector3.up;
    public Vector3 CameraUp {
        get {
            return m_cameraUp;
        }
        set {
            m_cameraUp = value;
        }
    }
    private int m_priority;
    public int Priority {
        get {
            return m_priority;
        }
        set {
            m_priority = value;
            // Notifies on every assignment, even when the value is unchanged.
            NotifyChange();
        }
    }
    public float Weight { get; set; }

    public void Enable() {
        if (SimpleCamera.Instance != null) { SimpleCamera.Instance.OnAddCameraController(this); }
    }
    public void Disable() {
        if (SimpleCamera.Instance != null) {
            SimpleCamera.Instance.OnRemoveCameraController(this);        
        }
    }

    private void NotifyChange() {
        if (SimpleCamera.Instance != null) {
            SimpleCamera.Instance.OnCameraControllerChange(this);
        }
    }
    protected void Reset() {
        // Uses SingletonBehaviour<SimpleCamera>.Instance directly, without the null check the
        // other calls make.
        SingletonBehaviour<SimpleCamera>.Instance.ResetCurrent();
    }
} // CameraController
