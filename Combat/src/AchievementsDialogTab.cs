/*
 * Lists the enabled achievements of one group as entries under m_root, one entry per distinct
 * achievement ID. Each time the tab is enabled it reuses existing child entries first,
 * instantiates more as needed and destroys the extra ones. If some entry is unclaimed, it then
 * scrolls to the first such entry one frame later.
 */
using UnityEngine;
using UnityEngine.UI;
using static Ocean.Data.Achievement;
using System.Collections;
using System.Linq;

public class AchievementsDialogTab : DialogTab<AchievementsDialogTab>
{
	public Transform	m_root;
	public GameObject	m_achievementPrefab;
	public Ocean.Data.Achievement.Group m_group;
	
	protected override void OnEnable()
	{
		base.OnEnable();
		
		// Deactivating the template means clones start inactive and are only activated after
		// Prepare has filled them.
		m_achievementPrefab.SetActive(false);
		
		uint[] ids = StaticData.Achievements.Data
			.Where(r => r.Group == m_group && r.Status == AchievementRow.AchievementStatus.ENABLED)
			.Select(r => r.ID)
			.Distinct()
			.ToArray();
		
		// reuse the existing gameobjects
		int count = Mathf.Min(ids.Length, m_root.childCount);
		// Index of the first entry in display order whose IsUnclaimed returns true; it stays null
		// if no entry is unclaimed.
		int? firstCompleted = null;
		
		for (int i = 0; i < count; i++)
		{
			AchievementEntry e = m_root.GetChild(i).GetComponent<AchievementEntry>();
			
			e.Prepare(ids[i], i);
			
			// already exists, check if we did this achievement
			if (!firstCompleted.HasValue && e.IsUnclaimed())
			{
				firstCompleted = i;
			}
		}

		// create new elements as needed
		for (int i = count; i < ids.Length; i++)
		{
			GameObject go = Instantiate(m_achievementPrefab);
			go.transform.SetParent(m_root, false);
			AchievementEntry e = go.GetComponent<AchievementEntry>();
			e.Prepare(ids[i], i);
			go.SetActive(true);
			
			// check if we did this achievement
			if (!firstCompleted.HasValue && e.IsUnclaimed())
			{
				firstCompleted = i;
			}
		}
		
		// destroy the exceeding elements
		for (int i = m_root.childCount - 1; i >= ids.Length; i--)
		{
			// Destroy is deferred to the end of the frame, so childCount does not shrink during
			// this loop. For example, 8 children and 5 ids destroy indices 7, 6 and 5.
			Destroy(m_root.GetChild(i).gameObject);
		}
		
		if (firstCompleted.HasValue)
		{
			StartCoroutine(CoScroll(firstCompleted.Value));
		}
	}
	
	IEnumerator CoScroll(int i)
	{
		// Waiting one frame lets the deferred Destroy calls complete, so childCount below counts
		// only the remaining entries.
		yield return null;
		
		// Maps the index to a normalized scroll position where 1 is the top: index 0 gives 1.0 and
		// larger indices give smaller values. For example, with 10 children, index 3 gives 1 -
		// 3/7.3, about 0.59.
		float offset = 1.0f - ((float)i / (m_root.childCount - 2.7f));
		m_root.GetComponentInParent<ScrollRect>().verticalNormalizedPosition = offset;
	}
}
