/*
 * A coroutine yield that waits the given number of seconds of level time, scaled by the shared
 * static timeScale.
 */
using UnityEngine;

public class WaitForSecondsResultsScreen : CustomYieldInstruction {

    float m_startTime;
    float m_waitTime;
    public static float timeScale = 1.0f;

    public WaitForSecondsResultsScreen(float time)
    {
        m_startTime = Time.timeSinceLevelLoad;
        m_waitTime = time;
    }

    public override bool keepWaiting
    {
        get
        {
            // With timeScale 2, waiting 3 seconds ends after 1.5 real seconds.
            return ((Time.timeSinceLevelLoad - m_startTime) * timeScale) < m_waitTime;
        }
    }

}
