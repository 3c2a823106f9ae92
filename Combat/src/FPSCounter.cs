/*
 * Counts frames per one-second window and shows the count on the Text on the same object. The
 * display also gives the shortest and longest frame time in that window, and the text is coloured
 * by frame count. Timing uses Stopwatch ticks, and the counter registers a Show FPS debug menu
 * toggle for its lifetime.
 */
using System;
using System.Diagnostics;
using UnityEngine;
using UnityEngine.UI;

public class FPSCounter : MonoBehaviour
{
    public int m_goodFPS = 50;
    public int m_mediumFPS = 30;

    private int m_frames;
    private Text m_label;
    private long m_lastMeasurement;
    private long m_lastUpdate;
    private long m_minDeltaTime = Stopwatch.Frequency;
    private long m_maxDeltaTime;

    private void Start()
    {
        DebugMenu.AddToggle(this, "Show FPS", true, (enable => gameObject.SetActive(enable)));

        m_label = GetComponent<Text>();

        m_lastMeasurement = Stopwatch.GetTimestamp();

        // Min starts at one full second so the first real frame time replaces it.
        m_minDeltaTime = Stopwatch.Frequency;
        m_maxDeltaTime = 0;
    }

    private void OnDestroy()
    {
        DebugMenu.Remove(this);
    }

    private void Update()
    {
        long now = Stopwatch.GetTimestamp();

        m_minDeltaTime = Math.Min(m_minDeltaTime, now - m_lastUpdate);
        m_maxDeltaTime = Math.Max(m_maxDeltaTime, now - m_lastUpdate);

        if (now - m_lastMeasurement >= Stopwatch.Frequency)
        {

            // Tick deltas become whole milliseconds by integer division: 166,667 ticks at a
            // frequency of 10,000,000 shows as 16.
            m_label.text = m_frames + " (" + (1000 * m_minDeltaTime / Stopwatch.Frequency) + "~" + (1000 * m_maxDeltaTime / Stopwatch.Frequency) + "ms)";

            // Exactly m_mediumFPS frames shows red, because the yellow test is strict.
            if (m_frames >= m_goodFPS)
            {
                m_label.color = Color.green;
            }
            else if (m_frames > m_mediumFPS)
            {
                m_label.color = Color.yellow;
            }
            else
            {
                m_label.color = Color.red;
            }


            m_frames = 0;
            m_maxDeltaTime = 0;
            m_minDeltaTime = Stopwatch.Frequency;
            // The window advances by exactly one second to keep windows evenly spaced. After a
            // stall longer than a second, it restarts from now instead of firing on several frames
            // in a row.
            m_lastMeasurement += Stopwatch.Frequency;

            if (now - m_lastMeasurement > Stopwatch.Frequency) {
                m_lastMeasurement = now;
            }
        }

        m_lastUpdate = now;
        m_frames += 1;
    }
}
