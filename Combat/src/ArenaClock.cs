/*
 * Shows the arena's remaining time as minutes:seconds, refreshed once a second while the arena
 * state is at or before BATTLE. The coroutine is started again on each enable.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;               // IEnumerator

public class ArenaClock : MonoBehaviour
{
    void OnEnable()
    {
        StartCoroutine( UpdateClock() );
    }

    IEnumerator UpdateClock()
    {
        while ( true )
        {
            if ( SingletonBehaviour< ArenaController >.Instance != null && SingletonBehaviour< ArenaController >.Instance.ArenaState <= Ocean.Proto.ArenaState.State.BATTLE )
            {
                int timeRemaining = (int)SingletonBehaviour< ArenaController >.Instance.TimeRemaining;
                // Negative times keep the sign on the minutes only: -75 gives -1 minutes and 15
                // seconds, shown as -1:15.
                int seconds = Mathf.Abs( timeRemaining % 60 );
                int minutes = timeRemaining / 60;

                GetComponent<Text>().text = string.Format( "{0}:{1:00}", minutes, seconds );
            }

            yield return new WaitForSeconds( 1f );
        }
    }
}
