/*
 * Button labelled with a map's file name that sends a MapTravel request with that map's ID when
 * clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebugMapButton : MonoBehaviour
{
    public Text m_text;

    public MapRow Map { get; set; }

    void Start()
    {
        m_text.text = Map.FileName;
    }

    public void OnClick()
    {
        RealtimeConnection.Send(new Ocean.Proto.MapTravel { map_id = Map.ID });
    }
}
