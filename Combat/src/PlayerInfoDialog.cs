/*
 * A profile viewer for another player. Create gets the dialog instance, records the user ID and
 * sends a profile request while the loading state is shown. Start subscribes to the profile reply
 * and the failure reply. OnPlayerProfile fills the stats, rebuilds the ship, item and achievement
 * lists, and shows the guild invite only when GroupController allows it. A failure hides both the
 * content and the loader. OnDestroy removes every listener registered for this object.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerInfoDialog : Dialog
{
	public uint UserID
	{
		get;
		private set;
	}

	public GameObject m_content;

	public GameObject m_loading;

	public Text m_name;

	public Transform m_shipsRoot;

	public Transform m_itemsRoot;

	public Transform m_achievementsRoot;

	public Text m_battles;

	public Text m_wins;

	public Text m_kills;

	public Text m_winratio;

	public Text m_infamy;

	public TextLocalizer m_infamyName;

	public GameObject m_guildInvite;

	public GameObject m_shipIconPrefab;

	public GameObject m_achievementIconPrefab;

	public static PlayerInfoDialog Create(uint id)
	{
		PlayerInfoDialog instance = GetInstance<PlayerInfoDialog>(SingletonBehaviour<DialogAssets>.Instance.PlayerInfoDialog);
		instance.UserID = id;
		// The request goes out here, and its reply is handled by the listeners that Start
		// registers.
		instance.Prepare(id);
		return instance;
	}

	private void Start()
	{
		RealtimeConnection.AddListener<Ocean.Proto.PlayerProfile>(OnPlayerProfile);
		RealtimeConnection.AddListener<Ocean.Proto.PlayerProfileGetFailed>(OnPlayerProfileGetFailed);
	}

	private void OnDestroy()
	{
		RealtimeConnection.RemoveListenersForTarget(this);
	}

	private void Prepare(uint id)
	{
		m_content.SetActive(value: false);
		m_loading.SetActive(value: true);
		// The invite button stays hidden until a profile reply confirms the player can be invited.
		m_guildInvite.SetActive(value: false);
		RealtimeConnection.Send(new Ocean.Proto.GetPlayerProfile
		{
			user_id = id
		});
	}

	private void OnPlayerProfile(Ocean.Proto.PlayerProfile msg)
	{
		m_content.SetActive(value: true);
		m_loading.SetActive(value: false);
		m_name.text = msg.name;
		m_battles.text = msg.battle_count.ToString();
		m_wins.text = msg.win_count.ToString();
		m_kills.text = msg.kills.ToString();
		// "P2" formats the rate as a percentage with two decimals, so 0.5234 shows as about
		// 52.34%, with spacing set by the culture.
		m_winratio.text = msg.win_rate_30d.ToString("P2");
		m_infamy.text = msg.infamy.ToString();
		m_infamyName.TextID = GetInfamyName(msg.infamy);
		// Each list is emptied before it is refilled, so a repeated reply does not stack duplicate
		// icons.
		m_shipsRoot.DestroyChildren();
		for (int i = 0; i < msg.favourite_ships.Count; i++)
		{
			GameObject shipIcon = Object.Instantiate(m_shipIconPrefab);
			shipIcon.GetComponent<ShipIcon>().Prepare(msg.favourite_ships[i]);
			shipIcon.transform.SetParent(m_shipsRoot, worldPositionStays: false);
		}
		m_itemsRoot.DestroyChildren();
		for (int j = 0; j < msg.favourite_items.Count; j++)
		{
			ItemIcon itemIcon = ItemIcon.Create(msg.favourite_items[j]);
			itemIcon.DisableDragging();
			itemIcon.OpenInfoFromClick(ItemInfoDialog.Mode.View);
			// The LayoutElement fixes each item icon at a preferred size of 128 by 128 within the
			// layout.
			LayoutElement layoutElement = itemIcon.gameObject.AddComponent<LayoutElement>();
			layoutElement.preferredWidth = 128f;
			layoutElement.preferredHeight = 128f;
			itemIcon.transform.SetParent(m_itemsRoot, worldPositionStays: false);
		}
		m_achievementsRoot.DestroyChildren();
		for (int k = 0; k < msg.achievements.Count; k++)
		{
			GameObject achievementIcon = Object.Instantiate(m_achievementIconPrefab);
			achievementIcon.GetComponent<AchievementIcon>().Prepare(msg.achievements[k].id, msg.achievements[k].count);
			achievementIcon.transform.SetParent(m_achievementsRoot, worldPositionStays: false);
		}
		m_guildInvite.SetActive(SingletonPersistentBehaviour<GroupController>.Instance.CanInviteToGuild(msg.user_id));
	}

	private void OnPlayerProfileGetFailed(Ocean.Proto.PlayerProfileGetFailed msg)
	{
		m_content.SetActive(value: false);
		m_loading.SetActive(value: false);
	}

	public void OnGuildInvite()
	{
		RealtimeConnection.Send(new Ocean.Proto.InviteToGroup
		{
			group_type = Ocean.Data.Group.Type.guild,
			user = UserID
		});
		// After the invite is sent, this dialog closes and the guild view opens with the current
		// guild info.
		Pop();
		ViewGuildDialog.Create(SingletonPersistentBehaviour<GroupController>.Instance.GuildInfo);
	}

	/// <summary>
	/// This scans the levels from last to first and returns the first whose threshold is at or
	/// below infamy. With thresholds 0, 100 and 500 and an infamy of 250, it returns the level at
	/// 100. If nothing matches, it falls back to the first level.
	/// </summary>
	private string GetInfamyName(uint infamy)
	{
		for (int i = StaticData.InfamyLevels.Data.Count - 1; i >= 0; i--)
		{
			if (StaticData.InfamyLevels.Data[i].Infamy <= infamy)
			{
				return StaticData.InfamyLevels.Data[i].TextID;
			}
		}
		return StaticData.InfamyLevels.Data[0].TextID;
	}
}
