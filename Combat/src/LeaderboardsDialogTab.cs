/*
 * Shows one leaderboard type as a list of entries under m_root. On enable it asks the server to
 * open that board and draws any cached data at once. It then redraws whenever
 * LeaderboardsController reports data for this type. Refresh reuses existing rows, clones extra
 * rows from the hidden prefab and destroys any surplus.
 */
using UnityEngine;

public class LeaderboardsDialogTab : DialogTab<LeaderboardsDialogTab>
{
	public Ocean.Proto.Leaderboard.Type m_type;

	public GameObject m_leaderboardEntryPrefab;

	public Transform m_root;

	protected override void OnEnable()
	{
		base.OnEnable();
		// The prefab is a template kept inactive, so each clone starts inactive and is only
		// activated once Prepare has filled it.
		m_leaderboardEntryPrefab.SetActive(value: false);
		LeaderboardsController.OnLeaderboardData += Refresh;
		RealtimeConnection.Send(new Ocean.Proto.OpenLeaderboard
		{
			type = m_type
		});
		// Data already cached by the controller is drawn straight away rather than waiting for the
		// server's reply.
		Refresh(m_type);
	}

	private void OnDisable()
	{
		LeaderboardsController.OnLeaderboardData -= Refresh;
	}

	private void Refresh(Ocean.Proto.Leaderboard.Type type)
	{
		if (type != m_type || !SingletonBehaviour<LeaderboardsController>.Instance.Leaderboards.ContainsKey(type))
		{
			return;
		}
		var list = SingletonBehaviour<LeaderboardsController>.Instance.Leaderboards[type];
		// For example, with 5 entries and 3 existing children, rows 0 to 2 are reused, 2 rows are
		// created and none are destroyed.
		var reusedCount = Mathf.Min(list.Count, m_root.childCount);
		for (var i = 0; i < reusedCount; i++)
		{
			m_root.GetChild(i).GetComponent<ILeaderboardEntryBase>().Prepare(list[i], i);
		}
		for (var j = reusedCount; j < list.Count; j++)
		{
			var entry = Object.Instantiate(m_leaderboardEntryPrefab);
			entry.transform.SetParent(m_root, false);
			entry.GetComponent<ILeaderboardEntryBase>().Prepare(list[j], j);
			entry.SetActive(value: true);
		}
		// This walks down from the last child and destroys every child whose index is at or past
		// the entry count.
		for (var childIndex = m_root.childCount - 1; childIndex >= list.Count; childIndex--)
		{
			Object.Destroy(m_root.GetChild(childIndex).gameObject);
		}
	}
}
