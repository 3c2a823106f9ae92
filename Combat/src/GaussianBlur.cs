using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// On the camera: while enabled, shows the camera's view, scaled down and blurred, in
/// m_blurredImage (the backdrop of the results screen).
/// </summary>
public class GaussianBlur : MonoBehaviour
{
    public RawImage m_blurredImage;
    // Each halving of the size averages neighbouring pixels, which blurs the picture.
    public int m_downsample = 4;

    RenderTexture m_target;

    void OnEnable()
    {
        Camera camera = GetComponent<Camera>();
        if (m_blurredImage == null || camera == null)
        {
            enabled = false;
            return;
        }
        m_target = new RenderTexture(Mathf.Max(1, camera.pixelWidth / m_downsample), Mathf.Max(1, camera.pixelHeight / m_downsample), 0);
        camera.targetTexture = m_target;
        camera.Render();
        camera.targetTexture = null;
        m_blurredImage.texture = m_target;
    }

    void OnDisable()
    {
        if (m_blurredImage != null && m_blurredImage.texture == m_target)
        {
            m_blurredImage.texture = null;
        }
        m_target = null;
    }
}
