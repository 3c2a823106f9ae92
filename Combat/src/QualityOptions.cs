/*
 * On mobile only, logs device details and halves texture resolution on devices with at most 512 MB
 * of memory or a known screen density under 200 dpi; other platforms are left unchanged.
 */
using UnityEngine;

public class QualityOptions : MonoBehaviour
{
    public static void Apply()
    {
        if (Application.isMobilePlatform)
        {
            Debug.Log("SystemInfo.deviceModel: " + SystemInfo.deviceModel);
            Debug.Log("SystemInfo.graphicsDeviceName: " + SystemInfo.graphicsDeviceName);
            Debug.Log("SystemInfo.systemMemorySize: " + SystemInfo.systemMemorySize);
            Debug.Log("Screen.dpi: " + Screen.dpi);

            if (SystemInfo.systemMemorySize <= 512)
            {
                QualitySettings.masterTextureLimit = 1;
            }
            else if (Screen.dpi > 0 && Screen.dpi < 200)
            {
                QualitySettings.masterTextureLimit = 1;
            }
        }
    }
}
