/*
 * Each frame writes the arena's remaining time, in whole seconds, into this object's Text using
 * localized formats.
 */
using UnityEngine;
using UnityEngine.UI;

public class PreBattleTimer : MonoBehaviour
{
    void Update()
    {
        // Rounded up and never below 1, so 0.2 s shows 1.
        int t = Mathf.Max(Mathf.CeilToInt(SingletonBehaviour<ArenaController>.Instance.TimeRemaining), 1);
        if (t > 1)
        {
            GetComponent<Text>().text = string.Format(Singleton<Localization>.Instance.Get("BATTLE_START_TIMER"), t);
        }
        else
        {
            GetComponent<Text>().text = string.Format(Singleton<Localization>.Instance.Get("BATTLE_START_TIMER_ONE"), t);
        }
    }
}
