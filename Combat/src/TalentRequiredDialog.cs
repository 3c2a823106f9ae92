/*
 * Builds a dialog naming the crew talent needed before an item can be fitted or evolved. Both
 * factory methods take the shared dialog instance, set the description and icons, and pass the
 * talent ids to Prepare. Prepare fills in the crew member who offers the first talent not yet
 * among the unique talents, with its level, talent icon and unlock level.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class TalentRequiredDialog : Dialog
{
	public TextLocalizer m_description;

	public TextLocalizer m_name;

	public TextLocalizer m_class;

	public TextLocalizer m_level;

	public Image m_image;

	public TalentIcon m_talentIcon;

	public TextLocalizer m_unlocksAtLevel;

	public GameObject m_lockIcon;

	public GameObject m_evolveIcon;

	public static TalentRequiredDialog CreateFitting(ItemIcon item)
	{
		TalentRequiredDialog dialog = GetInstance<TalentRequiredDialog>(SingletonBehaviour<DialogAssets>.Instance.TalentRequiredDialog);

		dialog.PrepareFitting(item);

		return dialog;
	}

	public static TalentRequiredDialog CreateEvolution(ItemIcon item)
	{
		TalentRequiredDialog dialog = GetInstance<TalentRequiredDialog>(SingletonBehaviour<DialogAssets>.Instance.TalentRequiredDialog);

		dialog.PrepareEvolution(item);

		return dialog;
	}

	private void PrepareFitting(ItemIcon item)
	{
		m_description.TextID = "MI_TALENT_REQUIRED_FOR_FITTING";
		m_lockIcon.SetActive(true);
		m_evolveIcon.SetActive(false);
		Prepare(item, item.ItemData.TalentRequirements);
	}

	private void PrepareEvolution(ItemIcon item)
	{
		m_description.TextID = "MI_TALENT_REQUIRED_FOR_EVOLUTION";
		m_lockIcon.SetActive(false);
		m_evolveIcon.SetActive(true);
		// Expects one evolution row whose source is this item; SingleOrDefault throws when there
		// are several.
		EvolutionRow evo = StaticData.Evolution.Data.SingleOrDefault(r => r.SourceID == item.ItemData.IDText);
		Prepare(item, new string[] { evo.TalentRequirement });
	}

	private void Prepare(ItemIcon item, string[] reqs)
	{
		for (int i = 0; i < reqs.Length; i++)
		{
			// Held talents are skipped. The first missing one found in the crew level table fills
			// the dialog and ends the search; if none is found, the fields are left unchanged.
			if (!CrewController.UniqueTalents.Contains(reqs[i]))
			{
				for (int j = 0; j < StaticData.CrewLevels.Data.Count; j++)
				{
					for (int k = 0; k < StaticData.CrewLevels.Data[j].Talents.Length; k++)
					{
						if (StaticData.CrewLevels.Data[j].Talents[k] == reqs[i])
						{
							// The crew row is matched on the crew level row's IDText, and Single
							// throws unless exactly one matches.
							CrewRow crew = StaticData.Crew.Data.Single(r => r.IDText == StaticData.CrewLevels.Data[j].IDText);

							m_name.TextID = crew.Name;
							m_class.TextID = crew.Description;

							var lvl = CrewController.GetLevel(crew.ID);

							// A level of 0 shows the localized not-hired text instead of a number.
							if (lvl > 0)
							{
								m_level.SetArguments(lvl);
							}
							else
							{
								m_level.SetArguments(Singleton<Localization>.Instance.Get("MI_CREW_NOT_HIRED"));
							}

							m_image.sprite = SceneAssets.Get<Sprite>(crew.Icon);
							m_image.SetNativeSize();
							// k + 1 is the talent's 1-based slot within that crew level, so the
							// first talent in the row is slot 1.
							m_talentIcon.Prepare(crew,StaticData.CrewLevels.Data[j], TalentRow.Get(reqs[i]), null, (uint)k + 1, null);
							m_unlocksAtLevel.SetArguments(StaticData.CrewLevels.Data[j].Level);

							return;
						}
					}
				}
			}
		}
	}
}
