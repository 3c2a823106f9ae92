/*
 * Turns and zooms the hub camera with pointer gestures: one pointer drags the view around, and two
 * pointers pinch to zoom while their midpoint turns it. Each gesture is measured from a snapshot
 * of FOV, angles and pointer positions that ResetGesture takes whenever the pointer set changes,
 * so views never jump. During a gesture, angles and FOV past their limits are squeezed
 * elastically. With no pointer down, Update eases them back inside the limits each frame, and the
 * scroll wheel zooms from the current FOV.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class HubCameraController : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler, IScrollHandler
{
    /// <summary>
    /// Yaw limits, narrowed in Turn by half the horizontal FOV; m_limitsY bounds pitch in negated
    /// form.
    /// </summary>
    public Vector2 m_limitsX;
    public Vector2 m_limitsY;
    public float m_maxFov;
    public float m_minFov;

    /// <summary>
    /// positionDown is the position when the current gesture snapshot was taken, not where the
    /// pointer first pressed.
    /// </summary>
    class Pointer
    {
        public int pointerId;
        public Vector2 positionDown;
        public Vector2 position;

        public Pointer( int id, Vector2 pos )
        {
            pointerId = id;
            positionDown = position = pos;
        }
    }

    Camera m_camera;
    float m_initialFov;
    Vector2 m_initialAngles;

    List<Pointer> m_pointers = new List<Pointer>();

    void Start()
    {
        m_camera = GetComponentInParent<Camera>();
    }

    public void OnBeginDrag( PointerEventData eventData )
    {
        // At most two pointers are tracked: a third one, or a repeat begin for the single tracked
        // id, is ignored.
        if ( m_pointers.Count == 0 ||
             ( m_pointers.Count == 1 && m_pointers[0].pointerId != eventData.pointerId ) )
        {
            // The reset runs before the add, so a pointer already down restarts its baseline at
            // its current spot and a pinch starts without a jump.
            ResetGesture();
            m_pointers.Add( new Pointer( eventData.pointerId, eventData.position ) );
        }
    }

    public void OnEndDrag( PointerEventData eventData )
    {
        for ( int i = m_pointers.Count - 1; i >= 0; --i )
        {
            if ( m_pointers[i].pointerId == eventData.pointerId )
            {
                m_pointers.RemoveAt( i );
                // The remaining pointer carries on from the current camera state instead of its
                // older baseline.
                ResetGesture();
            }
        }
    }

    public void OnDrag( PointerEventData eventData )
    {
        for ( int i = 0; i < m_pointers.Count; ++i )
        {
            if ( m_pointers[i].pointerId == eventData.pointerId )
            {
                m_pointers[i].position = eventData.position;
            }
        }

        UpdateLogic();
    }

    void ResetGesture()
    {
        m_initialFov = m_camera.fieldOfView;
        m_initialAngles = m_camera.transform.localEulerAngles;
        for ( int i = 0; i < m_pointers.Count; ++i )
        {
            m_pointers[i].positionDown = m_pointers[i].position;
        }
    }

    void UpdateLogic()
    {
        if ( m_pointers.Count == 1 )
        {
            // The delta is in viewport units, so dragging the full screen width turns the view by
            // one horizontal FOV, and half the width turns it by half.
            Turn( m_camera.ScreenToViewportPoint(m_pointers[0].position) - m_camera.ScreenToViewportPoint(m_pointers[0].positionDown) );
        }
        else if ( m_pointers.Count == 2 )
        {
            float initial = Vector2.Distance( m_pointers[0].positionDown, m_pointers[1].positionDown );
            float current = Vector2.Distance( m_pointers[0].position, m_pointers[1].position );
            // Spreading the fingers makes current larger and the factor below 1. For example,
            // going from 100 to 200 pixels apart gives 0.5, which halves the FOV and zooms in.
            Zoom( initial / current );

            Turn( m_camera.ScreenToViewportPoint( ( m_pointers[0].position + m_pointers[1].position ) * 0.5f ) -
               m_camera.ScreenToViewportPoint( ( m_pointers[0].positionDown + m_pointers[1].positionDown ) * 0.5f ) );
        }
    }

    void Turn( Vector2 delta )
    {
        float fovVertical = m_camera.fieldOfView;
        float fovHorizontal = Maths.FovVerticalToHorizontal( m_camera.fieldOfView, ( float )Screen.width / Screen.height );
        Vector2 angles = m_initialAngles;
        angles.x = Maths.WrapAngleDeg( angles.x + fovVertical * delta.y );
        angles.y = Maths.WrapAngleDeg( angles.y - fovHorizontal * delta.x );
        // Each range is narrowed by half the FOV on both sides, so the view's edges, not just its
        // centre, stay inside the limits.
        angles.x = ClampElastic( angles.x, -m_limitsY.y + fovVertical / 2, -m_limitsY.x - fovVertical / 2, 0.4f );
        angles.y = ClampElastic( angles.y, m_limitsX.x + fovHorizontal / 2, m_limitsX.y - fovHorizontal / 2, 0.4f );
        m_camera.transform.localEulerAngles = angles;
    }

    float ClampElastic( float value, float min, float max, float factor )
    {
        if ( value < min )
        {
            // An overshoot d is kept as d to the power 0.4, so 10 degrees past the limit shows as
            // about 2.5.
            return min - Mathf.Pow( min - value, factor );
        }
        else if ( value > max )
        {
            return max + Mathf.Pow( value - max, factor );
        }
        return value;
    }

    float ClampElasticGradual( float value, float min, float max, float speed )
    {
        if ( value < min )
        {
            // Each frame closes deltaTime times speed of the gap; with speed 5 at 60 frames per
            // second, that is about 8 percent per frame.
            return value + ( min - value ) * Time.deltaTime * speed;
        }
        else if ( value > max )
        {
            return value + ( max - value ) * Time.deltaTime * speed;
        }
        return value;
    }

    void Zoom( float factor )
    {
        // The FOV cap is also at most the vertical limit span, so the whole view can fit between
        // the pitch limits.
        m_camera.fieldOfView = ClampElastic( m_initialFov * factor, m_minFov, Mathf.Min( m_limitsY.y - m_limitsY.x, m_maxFov ), 0.4f );
    }

    void Update()
    {
        if ( m_pointers.Count == 0 )
        {
            m_camera.fieldOfView = ClampElasticGradual( m_camera.fieldOfView, m_minFov, Mathf.Min( m_limitsY.y - m_limitsY.x, m_maxFov ), 5 );
            float fovVertical = m_camera.fieldOfView;
            float fovHorizontal = Maths.FovVerticalToHorizontal( m_camera.fieldOfView, ( float )Screen.width / Screen.height );
            Vector2 angles = m_camera.transform.localEulerAngles;
            // localEulerAngles reads back in the 0 to 360 range, so the angles are wrapped before
            // they are compared with the limits.
            angles.x = ClampElasticGradual( Maths.WrapAngleDeg( angles.x ), -m_limitsY.y + fovVertical / 2, -m_limitsY.x - fovVertical / 2, 5 );
            angles.y = ClampElasticGradual( Maths.WrapAngleDeg( angles.y ), m_limitsX.x + fovHorizontal / 2, m_limitsX.y - fovHorizontal / 2, 5 );
            m_camera.transform.localEulerAngles = angles;
        }
    }

    public void OnScroll( PointerEventData eventData )
    {
        // The snapshot is taken first, so the scroll zooms relative to the current FOV. A positive
        // scroll gives a factor below 1 and zooms in, scaled by the frame time.
        m_initialFov = m_camera.fieldOfView;
        Zoom( 1 - eventData.scrollDelta.y * Time.deltaTime );
    }
}
