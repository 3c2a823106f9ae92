/*
 * One selectable button per crew member, showing its portrait and a state icon for training,
 * respecing, locked or ready to train. The static sm_current keeps at most one button highlighted
 * across all instances. Refresh recomputes the state on crew and captain level events. While this
 * member is training or respecing, Refresh also starts a coroutine that updates the progress bar
 * each second.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class CrewButton : MonoBehaviour
{
    public Image m_background;
    public Image m_image;
    public GameObject m_selected;
    public TextLocalizer m_name;
    public Image m_stateIcon;
    public Attributebar m_progress;

    public Sprite m_spriteLocked;
    public Sprite m_spriteTrain;
    public Sprite m_spriteRespec;

    /// <summary>
    /// Last button passed to SetSelected; OnDestroy clears it so it does not point at a destroyed
    /// button.
    /// </summary>
    static CrewButton sm_current;

    CrewRow m_cm;
    /// <summary>
    /// Level row for level + 1, or null when the member has no further level.
    /// </summary>
    CrewLevelRow m_nextLevel;

    void OnEnable()
    {
        CrewController.OnChanged += Refresh;
        CrewController.OnCaptainLevelChanged += Refresh;
    }

    void OnDisable()
    {
        CrewController.OnChanged -= Refresh;
        CrewController.OnCaptainLevelChanged -= Refresh;
    }

    void OnDestroy()
    {
        if (ReferenceEquals(sm_current, this))
        {
            sm_current = null;
        }
    }

    public void Clicked()
    {
        SingletonBehaviour<CrewUI>.Instance.Select(m_cm);
        SetSelected(true);
    }

    public void Prepare(CrewRow cm)
    {
        m_cm = cm;
        m_name.TextID = cm.Name;
        m_image.sprite = SceneAssets.Get<Sprite>(cm.Icon + "_button");
        Refresh();
    }

    public void SetSelected(bool selected)
    {
        // Deselecting the previous button first leaves only this one highlighted.
        if (sm_current != null && sm_current != this)
        {
            sm_current.SetSelected(false);
        }
        
        sm_current = this;
        m_selected.SetActive(selected);
    }

    public void Refresh()
    {
        int level = CrewController.GetLevel(m_cm.ID);
        m_nextLevel = StaticData.CrewLevels.Data.SingleOrDefault(r => (r.IDText == m_cm.IDText) && (r.Level == level + 1));

        m_background.color = m_cm.Color;
        // Unhired members show a black portrait.
        if (level > 0)
        {
            m_image.color = Color.white;
        }
        else
        {
            m_image.color = Color.black;
        }

        m_stateIcon.gameObject.SetActive(false);
        m_stateIcon.color = Color.white;

        bool isTraining = CrewController.IsTraining();
        bool isRespecing = CrewController.IsRespecing();
        bool isTrainingThis = CrewController.IsTraining(m_cm.ID);
        bool isRespecingThis = CrewController.IsRespecing(m_cm.ID);

        m_progress.gameObject.SetActive(isTrainingThis || isRespecingThis);

        // State icon precedence: this member's own training or respec comes first. Next is locked,
        // when the member is not hired and the captain is below the requirement. Last is train,
        // when no crew member is training or respecing and the requirement is met.
        if (isTrainingThis || isRespecingThis)
        {
            m_stateIcon.gameObject.SetActive(true);
            m_stateIcon.sprite = isTrainingThis ? m_spriteTrain : m_spriteRespec;

            StopAllCoroutines();
            StartCoroutine(CoUpdate());

            UpdateDuration();
        }
        else if (level == 0 && Captain.Level < m_nextLevel.CaptainRequirement)
        {
            m_stateIcon.gameObject.SetActive(true);
            m_stateIcon.sprite = m_spriteLocked;
            m_image.color = Color.black;
        }
        else if (!isTraining && !isRespecing && m_nextLevel != null && Captain.Level >= m_nextLevel.CaptainRequirement)
        {
            m_stateIcon.gameObject.SetActive(true);
            m_stateIcon.sprite = m_spriteTrain;

            // The train icon turns red when the player cannot pay the next level's price.
            if (OceanResources.Get(m_nextLevel.Currency) < m_nextLevel.Price)
            {
                m_stateIcon.color = Color.red;
            }
        }
    }

    IEnumerator CoUpdate()
    {
        // Ticks once a second until Refresh hides the progress bar.
        while (m_progress.gameObject.activeSelf)
        {
            UpdateDuration();
            yield return new WaitForSeconds(1);
        }
    }

    void UpdateDuration()
    {
        if (m_progress.gameObject.activeSelf)
        {
            int t = CrewController.IsTraining(m_cm.ID) ? CrewController.TrainingTimeRemaining() : CrewController.RespecingTimeRemaining();
            int total = CrewController.IsTraining(m_cm.ID) ? m_nextLevel.TrainingTime : CrewController.GetRespecTime(m_cm.ID).Value;
            // The bar shows elapsed time: with a total of 3600 s and 600 s left, it shows 3000 of
            // 3600, and the label shows the remaining 600 s.
            m_progress.SetValues(total - t, 0, total, ShopController.DurationToString(t));
        }
    }
}
