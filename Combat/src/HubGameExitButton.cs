/*
 * Pressing Escape while the Camera on this object is enabled opens a confirmation dialog whose OK
 * button quits the application.
 */
using UnityEngine;
using UnityEngine.UI;

public class HubGameExitButton : MonoBehaviour
{
	private Camera m_camera;

    private void Start()
    {
        m_camera = GetComponent<Camera>();
    }

    private void Update()
	{
        // m_camera is read in Start, so a Camera is needed on this same object; each press opens a
        // new dialog.
        if (Input.GetKeyDown(KeyCode.Escape) && m_camera.enabled)
        {
            ConfirmationDialog dialog = ConfirmationDialog.Create();
            dialog.SetText("MI_EXIT_CONFIRMATION");
            dialog.SetButtonText("MB_EXIT");
            dialog.SetOk(() => { Application.Quit(); });
            dialog.Show();
        }
	}
}
