/*
 * Shows achievement popups one at a time. The static Show looks up the row for an id and tier. For
 * an enabled row it builds an inactive popup from a Resources prefab, keeps it across scene loads,
 * fills it and queues it. Only the queue head is ever activated. Close only fires the animator's
 * close trigger; Closed destroys the head and activates the next popup.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using static Ocean.Data.Achievement;

public class AchievementPopup : MonoBehaviour
{
	public Image		m_icon;
	public TextLocalizer	m_name;
	public TextLocalizer	m_desc;

	public Animator	m_animation;

	static Queue<AchievementPopup> sm_queue = new Queue<AchievementPopup>();
	
	public static void Show(uint id, uint tier)
	{
		AchievementRow data = StaticData.Achievements.Data.Single(r => r.ID == id && r.Tier == tier);
		
		if (data.Status == AchievementRow.AchievementStatus.ENABLED )
		{
			GameObject prefab = Resources.Load<GameObject>("prefabs/AchievementPopup");
			GameObject go = Instantiate(prefab);
			go.SetActive(false);
			DontDestroyOnLoad(go);
			AchievementPopup comp = go.GetComponent<AchievementPopup>();
			comp.Prepare(data);
			
			sm_queue.Enqueue(comp);
			
			// A count of 1 means the queue was empty before this enqueue, so nothing else is on
			// screen; otherwise this popup waits inactive until the earlier ones call Closed.
			if (sm_queue.Count == 1)
			{
				sm_queue.Peek().Show();
			}
		}
	}
	
	void Prepare(AchievementRow data)
	{		
		m_name.SetTextAndArguments(data.Name, data.Tier);
		m_desc.SetTextAndArguments(data.Description, data.Requirement);
		m_icon.sprite = SceneAssets.Get<Sprite>(data.Icon);
	}
	
	void Show()
	{
		gameObject.SetActive(true);
	}
	
	public void Closed()
	{
		// This assumes the caller is the queue head, which holds because only the head is ever
		// activated. Destroy takes effect at the end of the frame, so the dequeue and the next
		// Show below still run.
		Destroy(gameObject);
		
		// pop old one
		if (sm_queue.Count > 0) sm_queue.Dequeue();
		
		// show new one
		if (sm_queue.Count > 0) 
		{
			sm_queue.Peek().Show();
		}
	}
	
	public void Close()
	{
		m_animation.SetTrigger("close");
	}
}
