/*
 * Detail panel for the selected crew member: portrait, level, description, a status line and the
 * train, respec, hurry, cancel and apply actions. Prepare stores the row, and Refresh derives
 * everything from CrewController state, the captain level and the member's next level row. The
 * click handlers call CrewController or send TrainCrew; the respec mode handlers also call Refresh
 * themselves. While training or respec runs, CoUpdate updates the progress bar and hurry price
 * every second.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using System.Collections;

public class CrewPanel : SingletonBehaviour<CrewPanel>
{
    public Image m_crewMemberImage;
    public TextLocalizer m_name;
    public TextLocalizer m_level;
    public TextLocalizer m_desc;

    public TextLocalizer m_status;

    public Attributebar m_progress;

    public CanvasGroup m_train;
    public CanvasGroup m_respec;
    public CanvasGroup m_hurry;
    public CanvasGroup m_cancel;
    public CanvasGroup m_apply;

    public TextLocalizer m_trainTime;
    public PriceLabel m_trainPrice;

    public Text m_respecTime;
    public PriceLabel m_hurryPrice;
    

    CrewRow m_row;
    CrewLevelRow m_nextLevel;

    public void Prepare(CrewRow row)
    {
        m_row = row;
        Refresh();
    }

    public void Refresh()
    {
        int level = CrewController.GetLevel(m_row.ID);
        // Unhired members are drawn half transparent.
        m_crewMemberImage.color = level > 0 ? Color.white : new Color(1, 1, 1, 0.5f);
        m_crewMemberImage.sprite = SceneAssets.Get<Sprite>(m_row.Icon);
        if (m_crewMemberImage.sprite != null)
        {
            m_crewMemberImage.SetNativeSize();
        }
        else
        {
            // Without a sprite the image is collapsed to zero size.
            m_crewMemberImage.rectTransform.sizeDelta = Vector2.zero;
        }

        m_name.TextID = m_row.Name;
        m_level.gameObject.SetActive(level > 0);
        m_level.SetArguments(level);
        m_desc.TextID = m_row.Description;

        m_nextLevel = StaticData.CrewLevels.Data.SingleOrDefault(r => (r.IDText == m_row.IDText) && (r.Level == level + 1));

        bool isTraining = CrewController.IsTraining();
        bool isTrainingThis = CrewController.IsTraining(m_row.ID);
        // Counted as met when there is no next level.
        bool captainLvlOK = m_nextLevel == null || Captain.Level >= m_nextLevel.CaptainRequirement;

        bool isRespecing = CrewController.IsRespecing();
        bool isRespecingThis = CrewController.IsRespecing(m_row.ID);
        bool isRespecMode = CrewController.IsRespecMode();
        bool isRespecModeThis = CrewController.IsRespecMode(m_row.ID);

        // Train and respec are hidden while this member trains or respecs, or while any respec
        // mode is active. Train also needs a next level, and respec needs a level above 1.
        m_train.gameObject.SetActive(!isTrainingThis && !isRespecingThis && !isRespecMode && m_nextLevel != null);
        m_respec.gameObject.SetActive(level > 1 && !isTrainingThis && !isRespecingThis && !isRespecMode);
        // Hurry and the progress bar appear only while this member trains or respecs.
        m_hurry.gameObject.SetActive(isTrainingThis || isRespecingThis);
        m_progress.gameObject.SetActive(isTrainingThis || isRespecingThis);

        m_cancel.gameObject.SetActive(isRespecModeThis);
        m_apply.gameObject.SetActive(isRespecModeThis);

        // Status text precedence: captain level too low, then another job already running, then
        // the hire or upgrade description.
        if (m_train.gameObject.activeSelf || m_respec.gameObject.activeSelf)
        {
            // captainLvlOK is false only when m_nextLevel exists, so its requirement can be read
            // here.
            if (!captainLvlOK)
            {
                m_status.SetTextAndArguments(level == 0 ? "MI_CREW_CAPTAIN_LEVEL_REQUIRED_TO_HIRE" : "MI_CREW_CAPTAIN_LEVEL_REQUIRED_TO_TRAIN", m_nextLevel.CaptainRequirement);
                UIUtils.SetInteractable(m_train, false);
            }
            else
            {
                if (isTraining || isRespecing)
                {
                    m_status.TextID = isTraining ? "MI_CREW_ALREADY_TRAINING" : "MI_CREW_ALREADY_RESPECCING";
                    UIUtils.SetInteractable(m_train, false);
                }
                else
                {
                    m_status.TextID = level == 0 ? "MI_CREW_HIRE_DESC" : "MI_CREW_UPGRADE_DESC";
                    UIUtils.SetInteractable(m_train, !isRespecMode);
                }    
            }

            if (m_train.gameObject.activeSelf)
            {                
                m_trainPrice.Prepare(m_nextLevel.Price, m_nextLevel.Currency);
                m_trainTime.SetTextAndArguments(level == 0 ? "MB_HIRE" : "MB_TRAIN", ShopController.DurationToString(m_nextLevel.TrainingTime));
            }

            // Respec stays clickable only when nothing is training or respecing and no respec mode
            // is active.
            UIUtils.SetInteractable(m_respec, !isTraining && !isRespecing && !isRespecMode);
        }
        else if (m_hurry.gameObject.activeSelf)
        {
            m_status.TextID = isTrainingThis ? "MI_CREW_HURRY_TRAINING_DESC" : "MI_CREW_HURRY_RESPECCING_DESC";
        }
        else if (isRespecModeThis)
        {
            m_status.TextID = "MI_CREW_SELECT_RESPEC";

            // A null respec time leaves the time text empty and disables apply.
            int? respecTime = CrewController.GetRespecTime(m_row.ID);
            m_respecTime.text = respecTime.HasValue ? ShopController.DurationToString(respecTime.Value) : string.Empty;
            UIUtils.SetInteractable(m_apply, respecTime.HasValue);
        }
        else
        {
            m_status.TextID = string.Empty;
        }

        // Coroutines start only on an active, enabled behaviour; when it is inactive, the
        // UpdateDuration call below still fills in the values once.
        if (isActiveAndEnabled)
        {
            StopAllCoroutines();
            StartCoroutine(CoUpdate());
        }

        UpdateDuration();
    }

    public void UpgradeClicked()
    {
        // The send is handed to OceanResources.Spend as a callback, together with the next level's
        // price.
        OceanResources.Spend(() => RealtimeConnection.Send(new Ocean.Proto.TrainCrew { crew_member_id = m_row.ID }),
                             null,
                             new Price(m_nextLevel.Currency, m_nextLevel.Price));
    }

    public void HurryClicked()
    {
        // When both checks could pass, training is hurried rather than respec.
        if (CrewController.IsTraining())
        {
            CrewController.HurryTraining();
        }
        else if (CrewController.IsRespecing())
        {
            CrewController.HurryRespec();
        }
    } 

    public void RespecClicked()
    {
        CrewController.EnterRespecMode(m_row.ID);
        Refresh();
    }

    public void CancelRespecClicked()
    {
        CrewController.CancelRespecMode(m_row.ID);
        Refresh();
        // Leaving respec mode also redraws the talent icons.
        SingletonBehaviour<CrewUI>.Instance.m_talentPanel.RefreshIconStates();
    }

    public void StartRespec()
    {
        CrewController.StartRespecting(m_row.ID);
    }

    IEnumerator CoUpdate()
    {
        while (m_progress.gameObject.activeInHierarchy)
        {
            UpdateDuration();
            yield return new WaitForSeconds(1);
        }
    }

    void UpdateDuration()
    {
        if (m_progress.gameObject.activeSelf)
        {
            int t = CrewController.IsTraining(m_row.ID) ? CrewController.TrainingTimeRemaining() : CrewController.RespecingTimeRemaining();
            int total = CrewController.IsTraining(m_row.ID) ? m_nextLevel.TrainingTime : CrewController.GetRespecTime(m_row.ID).Value;
            m_progress.SetValues(total - t, 0, total, ShopController.DurationToString(t));
            // The hurry cost is recomputed from the remaining seconds on each tick.
            m_hurryPrice.Prepare(OceanResources.TimeToHC(t, 1), Ocean.Data.ResourceType.Type.HARD_CURRENCY);
        }
    }
}
