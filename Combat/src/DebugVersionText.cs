/*
 * Fills two side-by-side text fields with version and session details when enabled. For each
 * available source it appends a label line and a value line together, keeping the two columns
 * aligned.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class DebugVersionText : MonoBehaviour
{
    public Text m_labels;
    public Text m_values;

    private void OnEnable()
    {
        // The client version is a fixed string. The other lines are added only when their data
        // exists, so with none of them only the Client line shows.
        string labels = "Client: ";
        string values = "1.0.7610";

        if (!String.IsNullOrEmpty(Bootstrap.ServerVersion))
        {
            labels += "\nServer: ";
            values += "\n" + Bootstrap.ServerVersion;
        }

        if (InstanceController.Instance != null)
        {
            labels += "\nPlayerID: ";
            values += "\n" + InstanceController.PlayerID;
        }

        if (RealtimeConnection.Instance != null)
        {
            labels += "\nSessionID: ";
            values += "\n" + RealtimeConnection.Instance.SessionID;
        }

        if (InstanceController.Instance != null && InstanceController.Instance.CurrentPlayerBoat != null)
        {
            labels += "\nBoatID: ";
            values += "\n" + InstanceController.Instance.CurrentPlayerBoat.ObjectId;
        }

        m_labels.text = labels;
        m_values.text = values;
    }
}
