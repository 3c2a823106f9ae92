/*
 * Shows a guild's name, tag, description and rows for members, invites and join requests, and lets
 * the player pay to join. One Create overload fills the dialog from a full GroupInfo. The other
 * only sets the fee and asks the server for the info, which OnGroupInfo displays when it arrives.
 * While enabled, the dialog listens for GroupInfo messages and, for the player's own guild, for
 * group changes, re-running Prepare each time. JoinGuild pays, sends the join request, then either
 * shows a confirmation or waits for guild data to open a fresh dialog.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Ocean;
using Ocean.Data;
using Ocean.Proto;


public class ViewGuildDialog : Dialog
{
	public Text		m_name;
	public Text		m_tag;
	public Text		m_description;
	public GameObject	m_back;
	public CanvasGroup	m_join;
	public PriceLabel	m_joinPrice;
	public Transform	m_players;
	public GameObject	m_playerPrefab;
	public GameObject	m_options;

	GroupInfo		m_guild;
	/// <summary>
	/// Kept so group-change refreshes reuse the same back-button setting.
	/// </summary>
	bool			m_showBack;


	//----------------------------------------------------------------------
	public static ViewGuildDialog Create(GroupInfo guild, bool showBack = false)
	{
		ViewGuildDialog db = Dialog.GetInstance<ViewGuildDialog>(SingletonBehaviour<DialogAssets>.Instance.ViewGuildDialog);

		db.Prepare(guild, showBack);

		return db;
	}
	public static ViewGuildDialog Create(GuildSearchResults.Guild guild)
	{
		ViewGuildDialog db = Dialog.GetInstance<ViewGuildDialog>(SingletonBehaviour<DialogAssets>.Instance.ViewGuildDialog);

		db.Prepare(guild);

		return db;
	}


	//----------------------------------------------------------------------
	void OnEnable()
	{
		RealtimeConnection.AddListener<GroupInfo>(OnGroupInfo);
		// Subscribes to group changes only when the shown guild is the player's own guild at
		// enable time.
		if (m_guild != null && SingletonPersistentBehaviour<GroupController>.Instance.Guild != null && m_guild.Group == SingletonPersistentBehaviour<GroupController>.Instance.Guild.Group)
		{
			SingletonPersistentBehaviour<GroupController>.Instance.OnGroupChanged += OnGroupChanged;
		}
	}
	void OnGroupChanged(Group.Type type, GroupInfo guildInfo)
	{
		Prepare(guildInfo, m_showBack);
	}
	void OnDisable()
	{
		SingletonPersistentBehaviour<GroupController>.Instance.OnGroupChanged -= OnGroupChanged;
		RealtimeConnection.RemoveListenersForTarget(this);
	}
	/// <summary>
	/// Shows the back button and hides join until the GroupInfo reply fills the rest.
	/// </summary>
	void Prepare(GuildSearchResults.Guild guild)
	{
		m_joinPrice.Prepare(StaticData.GetConfigInt("GUILD_JOINING_FEE"), ResourceType.Type.Money);

		RealtimeConnection.Send<GetGuildInfo>(new GetGuildInfo { Group = guild.address });
		m_back.SetActive(true);
		m_join.gameObject.SetActive(false);
	}
	void OnGroupInfo(GroupInfo msg)
	{
		// Server replies are always shown with the back button enabled.
		Prepare(msg, true);
	}
	void Prepare(GroupInfo guild, bool showBack)
	{
		// A null guild leaves the dialog as it was.
		if (guild == null)
			return;

		m_showBack = showBack;

		m_guild = guild;
		m_back.SetActive(showBack);
		// Join is visible only while the player has no guild, and is interactable only when
		// RequiresInvitation is not set.
		m_join.gameObject.SetActive(SingletonPersistentBehaviour<GroupController>.Instance.GuildInfo == null);
		UIUtils.SetInteractable(m_join, (guild.properties.flags & Group.GroupFlags.RequiresInvitation) == 0);

		m_name.text = guild.properties.name;
		m_tag.text = guild.properties.tag;
		m_description.text = guild.properties.description;
		// On the player's own guild the back button is hidden even if showBack was set, and
		// options appear only for officers or higher.
		if (SingletonPersistentBehaviour<GroupController>.Instance.GuildInfo != null && SingletonPersistentBehaviour<GroupController>.Instance.GuildInfo.Group == guild.Group)
		{
			m_back.SetActive(false);
			m_options.SetActive(SingletonPersistentBehaviour<GroupController>.Instance.IsUserOfficerOrHigher(InstanceController.PlayerID));
		}
		else
		{
			m_options.SetActive(false);
		}

		// Sorts the guild's own list in place. Rank outranks infamy, so a CEO comes before an
		// officer whatever their infamy. Within a rank, higher infamy comes first, for example 300
		// before 120.
		guild.members.Sort((a, b) =>
			{
				// CEO -> Officer -> Member
				var aCEO = (a.flags & Group.MemberFlags.CEO) != 0;
				var bCEO = (b.flags & Group.MemberFlags.CEO) != 0;
				if (aCEO && !bCEO)
					return -1;
				else if (bCEO && !aCEO)
					return 1;
				var aOfficer = (a.flags & Group.MemberFlags.Officer) != 0;
				var bOfficer = (b.flags & Group.MemberFlags.Officer) != 0;
				if (aOfficer && !bOfficer)
					return -1;
				else if (bOfficer && !aOfficer)
					return 1;

				return b.infamy.CompareTo(a.infamy);
			});

		// Players
		m_players.DestroyChildren();
		for (int i = 0; i < guild.members.Count; i++)
		{
			var member = guild.members[i];
			var memberGo = Instantiate(m_playerPrefab);
			memberGo.transform.SetParent(m_players, false);
			var memberEntry = memberGo.GetComponent<GuildMemberEntry>();
			memberEntry.Prepare(i, member);
		}
		// Compares b to a, so invites and requests appear in descending name order.
		guild.invites.Sort((a, b) =>
			{
				return b.name.CompareTo(a.name);
			});
		for (int i = 0; i < guild.invites.Count; i++)
		{
			var member = guild.invites[i];
			var memberGo = Instantiate(m_playerPrefab);
			memberGo.transform.SetParent(m_players, false);
			var memberEntry = memberGo.GetComponent<GuildMemberEntry>();

			// The Invite flag is written into the guild's own record. The entry index restarts at
			// 0 in each section.
			member.flags |= Group.MemberFlags.Invite;
			memberEntry.Prepare(i, member);
		}
		guild.join_requests.Sort((a, b) =>
			{
				return b.name.CompareTo(a.name);
			});
		for (int i = 0; i < guild.join_requests.Count; i++)
		{
			var member = guild.join_requests[i];
			var memberGo = Instantiate(m_playerPrefab);
			memberGo.transform.SetParent(m_players, false);
			var memberEntry = memberGo.GetComponent<GuildMemberEntry>();

			member.flags |= Group.MemberFlags.Request;
			memberEntry.Prepare(i, member);
		}
	}


	//----------------------------------------------------------------------
	public void JoinGuild()
	{
		OceanResources.Spend(() =>
			{
				// Runs in the Spend callback for the join fee: the join message is sent first,
				// then all dialogs close.
				RealtimeConnection.Send<JoinGroup>(new JoinGroup { Group = m_guild.Group });
				PopAll();
				// RequiresApproval only gets a confirmation. Otherwise the wait runs as a
				// coroutine on the GroupController instance rather than on this dialog.
				if ((m_guild.properties.flags & Group.GroupFlags.RequiresApproval) != 0)
				{
					var confirm = ConfirmationDialog.Create();
					confirm.SetText("GUILD_INVITATION_SENT");
					confirm.Show();
				}
				else
				{
					SingletonPersistentBehaviour<GroupController>.Instance.StartCoroutine(GoToGuildDialog());
				}
			}, null, m_joinPrice.Cost);
	}
	IEnumerator GoToGuildDialog()
	{
		// Polls once per frame with no timeout until Guild and GuildInfo are both set, then opens
		// a new dialog with ShowAlone.
		while (SingletonPersistentBehaviour<GroupController>.Instance.Guild == null || SingletonPersistentBehaviour<GroupController>.Instance.GuildInfo == null)
			yield return null;
		Create(SingletonPersistentBehaviour<GroupController>.Instance.GuildInfo).ShowAlone();
	}

	public void OnOpenOptions()
	{
		var db = GuildOptionsDialog.Create();
		db.Show();
	}
}
