/*
 * Checks the realtime connection once a second while enabled. It shows the error sprite when no
 * packet has arrived for more than 5, the warning sprite when the roundtrip is above its
 * threshold, and nothing otherwise. The error check wins when both hold.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ConnectionIndicator : MonoBehaviour {

    public Image m_image;

    public Sprite m_warning;
    public Sprite m_error;

    private void OnEnable()
    {
        m_image.enabled = false;
        // Restarted on each enable because disabling stops coroutines.
        StartCoroutine(CoUpdate());
    }

    IEnumerator CoUpdate()
    {
        while(true)
        {
            if (SingletonPersistentBehaviour<RealtimeConnection>.Instance.RTC.TimeSinceLastPacket > 5)
            {
                m_image.enabled = true;
                m_image.sprite = m_error;
            }
            else if (SingletonPersistentBehaviour<RealtimeConnection>.Instance.RTC.RTT.Roundtrip > (1000 * 1000))
            {
                m_image.enabled = true;
                m_image.sprite = m_warning;
            }
            else
            {
                m_image.enabled = false;
            }

            yield return new WaitForSeconds(1.0f);
        }
    }
}
