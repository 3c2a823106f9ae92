/*
 * Every frame, moves a UI RectTransform to the screen point of this object's world position, in
 * edit mode too. The original position is saved on enable and restored on disable.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CanvasPositioner : MonoBehaviour
{
    public RectTransform m_object;
    public Camera m_camera;

    Vector3 m_originalPosition;

    void OnEnable()
    {
        m_originalPosition = m_object.position;

        // Placing the object immediately avoids one frame at the old position.
        Update();
    }

    void OnDisable()
    {
        m_object.position = m_originalPosition;
    }

    void Update()
    {
        Vector2 screenPoint = m_camera.WorldToScreenPoint(transform.position);
        m_object.position = screenPoint;
    }
}
