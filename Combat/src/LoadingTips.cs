/*
 * Cycles localized tips from the TIP group, showing each for ten seconds in shuffled order and
 * reshuffling after every full pass. The coroutine restarts on each enable and runs until Remove
 * destroys the object.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class LoadingTips : SingletonBehaviour<LoadingTips>
{
    public TextLocalizer m_text;

    void Start()
    {
        DontDestroyOnLoad(gameObject);
    }

    void OnEnable()
    {
        StartCoroutine(ShowTips());
    }

    public void Remove()
    {
        GameObject.Destroy(gameObject);
    }

    IEnumerator ShowTips()
    {
        var tips = Localization.Instance.GetGroup("TIP");

        while (true)
        {
            tips.Shuffle();
            foreach (var tip in tips)
            {
                m_text.TextID = tip;
                yield return new WaitForSeconds(10);
            }
        }
    }
}
