using System;
using System.Collections.Generic;
using Ocean.Data;
using Ocean.Proto;
using UnityEngine;
using System.Linq;

/// <summary>
/// Manages all groups of which the player is a member.
/// </summary>
public class GroupController : SingletonPersistentBehaviour<GroupController>
{
	// cached for all users encountered
	public static Dictionary<uint, string> KnownUserNames = new Dictionary<uint, string>();

	public delegate void MemberStatusChangeDelegate(
		Group.Type groupType, GroupInfo groupInfo,
		Group.MemberFlags oldFlags, MemberInfo updatedMemberInfo);

	// A guild member/officer has joined the guild (or the invitation was accepted)
	public event Action<Group.Type, GroupInfo, MemberInfo> OnMemberJoined;

	// A guild member/officer has left the guild
	public event Action<Group.Type, GroupInfo, MemberInfo> OnMemberLeft;

	// A guild member/officer has been removed from the guild
	public event Action<Group.Type, GroupInfo, MemberInfo> OnMemberKicked;

	// Adds a join request
	public event Action<Group.Type, GroupInfo, MemberInfo> OnMemberJoinRequested;

	// A join request has been cancelled
	public event Action<Group.Type, GroupInfo, MemberInfo> OnMemberJoinCancelled;

	// Adds an invitation
	public event Action<Group.Type, GroupInfo, MemberInfo> OnMemberInvited;

	// A join request has been accepted, reflect this in the UI
	public event Action<Group.Type, GroupInfo, MemberInfo> OnMemberAccepted;

	// An invitation or join request has been denied
	public event Action<Group.Type, GroupInfo, MemberInfo> OnMemberDenied;

	// A group member changed status (e.g. became an officer)
	public event MemberStatusChangeDelegate OnMemberStatusChanged;

	// When the group's name/description changed
	public event Action<Group.Type, GroupInfo> OnGroupPropertiesChanged;

	// When the group info changed for whatever reason, and other UIs should deal w/that
	public event Action<Group.Type, GroupInfo> OnGroupChanged;

	// The player's guild membership status, null if the player isn't in a guild
	public GroupStatus Guild { get; set; }

	// The guild address
	public GroupAddress? GuildAddress => Guild == null ? (GroupAddress?)null : GroupAddress.FromRepr(Guild.Group);

	// Additional state for the guild info
	public GroupInfo GuildInfo { get; set; }

	// The player's fleet membership status, null if the player isn't in a fleet
	public GroupStatus Fleet { get; set; }

	private void Start()
	{
		RealtimeConnection.AddListener<GroupInfo>(OnGroupInfo);
		RealtimeConnection.AddListener<GroupStatus>(OnGroupStatus);
		RealtimeConnection.AddListener<GroupError>(OnGroupError);
		RealtimeConnection.AddListener<GroupMessage>(OnGroupMessage);
	}

	private GroupInfo GetGroup(ulong gid, out Group.Type type)
	{
		// Only the player's current guild is tracked here; any other group id, including the
		// fleet's, yields null, so every message handler below ignores it.
		if (Guild != null && Guild.Group == gid)
		{
			type = Group.Type.GUILD;
			return GuildInfo;
		}

		type = Group.Type.USER;
		return null;
	}

	// Handle a realtime message:
	// - updates the message sequence cursor
	// - invokes relevant events
	private void OnGroupMessage(GroupMessage msg)
	{
		if (GuildInfo != null)
		{
			// Sequence advances even for historical messages, and Math.Max keeps it from moving
			// backwards when older messages arrive after newer ones.
			GuildInfo.latest_message_sequence = Math.Max(GuildInfo.latest_message_sequence, msg.sequence);
		}

		if (msg.historical)
		{
			// doesn't qualify as an actual group event
			return;
		}

		Group.Type gidType;
		if (msg.invite != null)
		{
			var guildInfo = GetGroup(msg.invite.Group, out gidType);
			if (guildInfo == null)
			{
				return;
			}

			var inviteeID = msg.invite.invitee;
			var memberInfo = msg.invite.member_info;
			// Fills a missing member name from the invite's invitee_name, falling back to an empty
			// string so later name reads never see null.
			if (string.IsNullOrEmpty(memberInfo.name))
			{
				memberInfo.name = msg.invite.invitee_name ?? string.Empty;
			}
			if (msg.invite.is_approval)
			{
				// a manager has accepted the join request and sends along a successful invite message
				guildInfo.join_requests.RemoveAll(m => m.id == inviteeID);
				// An approval moves the user from join_requests into members; no duplicate check
				// is made, so a repeated approval adds the member twice.
				guildInfo.members.Add(memberInfo);

				OnMemberAccepted?.Invoke(gidType, guildInfo, memberInfo);
				OnGroupChanged?.Invoke(gidType, guildInfo);
			}
			else
			{
				// record the pending invitation
				guildInfo.invites.Add(memberInfo);

				OnMemberInvited?.Invoke(gidType, guildInfo, memberInfo);
				OnGroupChanged?.Invoke(gidType, guildInfo);
			}
		}
		else if (msg.join != null)
		{
			var groupInfo = GetGroup(msg.join.Group, out gidType);
			if (groupInfo == null)
			{
				return;
			}

			var joiner = msg.join.joiner;
			var newMember = msg.join.member_info;
			// Copies the joiner id onto member_info so later RemoveAll and lookup by id match this
			// entry.
			newMember.id = joiner;

			if (msg.join.is_request)
			{
				groupInfo.join_requests.Add(newMember);

				OnMemberJoinRequested?.Invoke(gidType, groupInfo, newMember);
				OnGroupChanged?.Invoke(gidType, groupInfo);
			}
			else
			{
				// the corresponding invite has been accepted
				groupInfo.members.Add(newMember);
				groupInfo.invites.RemoveAll(m => m.id == joiner);

				OnMemberJoined?.Invoke(gidType, groupInfo, newMember);
				OnGroupChanged?.Invoke(gidType, groupInfo);
			}
		}
		else if (msg.kick != null)
		{
			var groupInfo = GetGroup(msg.kick.Group, out gidType);
			if (groupInfo == null)
			{
				return;
			}

			var kicked = msg.kick.kicked;
			// Looked up before removal so the kicked event can still carry the member's details;
			// no kick event fires if the user wasn't listed.
			var kickedMember = groupInfo.members.Where(m => m.id == kicked).FirstOrDefault();
			groupInfo.members.RemoveAll(m => m.id == kicked);

			if (OnMemberKicked != null && kickedMember != null)
			{
				OnMemberKicked(gidType, groupInfo, kickedMember);
			}
			OnGroupChanged?.Invoke(gidType, groupInfo);
		}
		else if (msg.leave != null)
		{
			var groupInfo = GetGroup(msg.leave.Group, out gidType);
			if (groupInfo == null)
			{
				return;
			}

			// The leaver is taken from the message sender rather than the leave payload.
			var leaver = GroupAddress.FromRepr(msg.sender).GetUserId();
			var leftMember = groupInfo.members.Where(m => m.id == leaver).FirstOrDefault();
			if (leftMember != null)
			{
				groupInfo.members.RemoveAll(m => m.id == leaver);
				OnMemberLeft?.Invoke(gidType, groupInfo, leftMember);
				OnGroupChanged?.Invoke(gidType, groupInfo);
			}
			// The same leave message also withdraws a pending join request, so one message can
			// fire both a left and a cancelled event.
			var cancelledRequest = groupInfo.join_requests.Where(m => m.id == leaver).FirstOrDefault();
			if (cancelledRequest != null)
			{
				groupInfo.join_requests.RemoveAll(m => m.id == leaver);
				OnMemberJoinCancelled?.Invoke(gidType, groupInfo, cancelledRequest);
				OnGroupChanged?.Invoke(gidType, groupInfo);
			}
		}
		else if (msg.props != null)
		{
			var groupInfo = GetGroup(msg.Group, out gidType);
			if (groupInfo == null)
			{
				return;
			}

			// Only fields flagged as specified are copied, so a partial update leaves the other
			// properties unchanged.
			if (msg.props.nameSpecified) groupInfo.properties.name = msg.props.name;
			if (msg.props.descriptionSpecified) groupInfo.properties.description = msg.props.description;
			if (msg.props.tagSpecified) groupInfo.properties.tag = msg.props.tag;
			if (msg.props.flagsSpecified) groupInfo.properties.flags = msg.props.flags;

			OnGroupPropertiesChanged?.Invoke(gidType, groupInfo);
			OnGroupChanged?.Invoke(gidType, groupInfo);
		}
		else if (msg.flags != null)
		{
			var groupInfo = GetGroup(msg.Group, out gidType);
			if (groupInfo == null)
			{
				return;
			}

			var updatedMemberInfo = groupInfo.members.Where(m => m.id == msg.flags.user).FirstOrDefault();
			if (updatedMemberInfo != null)
			{
				// The previous flags are kept so listeners can compare the old and new rank.
				var oldFlags = updatedMemberInfo.flags;
				updatedMemberInfo.flags = msg.flags.flags;
				OnMemberStatusChanged?.Invoke(gidType, groupInfo, oldFlags, updatedMemberInfo);
				OnGroupChanged?.Invoke(gidType, groupInfo);
			}
		}
		else if (msg.deny != null)
		{
			var groupInfo = GetGroup(msg.deny.denied_group, out gidType);
			if (groupInfo == null)
			{
				return;
			}

			// invite denied
			var inviteeMember = groupInfo.invites.Where(m => m.id == msg.deny.joiner).FirstOrDefault();
			if (inviteeMember != null)
			{
				groupInfo.invites.RemoveAll(m => m.id == msg.deny.joiner);
				OnMemberDenied?.Invoke(gidType, groupInfo, inviteeMember);
				OnGroupChanged?.Invoke(gidType, groupInfo);
			}

			// request denied
			var requesterMember = groupInfo.join_requests.Where(m => m.id == msg.deny.joiner).FirstOrDefault();
			if (requesterMember != null)
			{
				groupInfo.join_requests.RemoveAll(m => m.id == msg.deny.joiner);
				OnMemberDenied?.Invoke(gidType, groupInfo, requesterMember);
				OnGroupChanged?.Invoke(gidType, groupInfo);
			}
		}
	}

	private void OnGroupStatus(GroupStatus msg)
	{
		switch (msg.code)
		{
			// Joining and being invited both record the status, so Guild or Fleet is also set
			// while an invitation is only pending.
			case GroupStatus.StatusCode.JOINED_GROUP:
				SetGroup(msg);
				break;
			case GroupStatus.StatusCode.INVITED_TO_GROUP:
				SetGroup(msg);
				break;
			case GroupStatus.StatusCode.LEFT_GROUP:
				UnsetGroup(msg);
				break;
			case GroupStatus.StatusCode.KICKED_FROM_GROUP:
				UnsetGroup(msg);
				break;
		}
	}

	private void OnGroupError(GroupError err)
	{
		switch (err.error)
		{
			case GroupError.Code.NOT_AUTHORIZED:
				break;
			case GroupError.Code.SYSTEM_ERROR:
				break;
			case GroupError.Code.ACTION_ALREADY_TOOK_PLACE:
				break;
		}
	}

	// Triggered when we receive group information, e.g. a member listing
	private void OnGroupInfo(GroupInfo info)
	{
		var addr = GroupAddress.FromRepr(info.Group);

		switch (addr.Type)
		{
			case Group.Type.FLEET:
			case Group.Type.GUILD:
				// Also, update the guild info that we have.
				if (Guild != null && Guild.Group == info.Group)
				{
					// Replaces the cached info only for the player's own guild; listings for other
					// groups only feed KnownUserNames.
					GuildInfo = info;
				}

				foreach (var m in info.members)
				{
					KnownUserNames[m.id] = m.name;
				}
				break;
		}
	}

	private void SetGroup(GroupStatus msg)
	{
		var addr = GroupAddress.FromRepr(msg.Group);
		switch (addr.Type)
		{
			case Group.Type.FLEET:
				Fleet = msg;
				break;
			// Any address type other than FLEET is treated as the guild.
			case Group.Type.GUILD:
			default:
				Guild = msg;
				break;
		}
	}

	private void UnsetGroup(GroupStatus msg)
	{
		var addr = GroupAddress.FromRepr(msg.Group);
		switch (addr.Type)
		{
			case Group.Type.FLEET:
				Fleet = null;
				break;
			case Group.Type.GUILD:
			default:
				Guild = null;
				// GuildInfo is cleared together with Guild so stale member lists aren't read after
				// leaving.
				GuildInfo = null;
				break;
		}
	}

	/// <summary>
	/// Requires GuildInfo to be non-null, as do the other member checks that follow; a user not in
	/// members is never an officer.
	/// </summary>
	public bool IsUserOfficerOrHigher(uint id)
	{
		var member = GuildInfo.members.Where(m => m.id == id).FirstOrDefault();
		if (member == null)
		{
			return false;
		}
		return (member.flags & (Group.MemberFlags.FLAG_LEADER | Group.MemberFlags.FLAG_OFFICER)) != Group.MemberFlags.FLAG_NORMAL;
	}

	public bool IsUserLeader(uint id)
	{
		var member = GuildInfo.members.Where(m => m.id == id).FirstOrDefault();
		if (member == null)
		{
			return false;
		}
		return (member.flags & (Group.MemberFlags.FLAG_LEADER)) != Group.MemberFlags.FLAG_NORMAL;
	}

	public bool IsGuildMember(uint id)
	{
		return GuildInfo.members.Where(m => m.id == id).Any();
	}

	public bool IsGuildJoinRequest(uint id)
	{
		return GuildInfo.join_requests.Where(m => m.id == id).Any();
	}

	public bool IsGuildInvitee(uint id)
	{
		return GuildInfo.invites.Where(m => m.id == id).Any();
	}

	public bool CanInviteToGuild(uint id)
	{
		if (!StaticData.GetConfigBool("ENABLE_GUILDS"))
		{
			return false;
		}

		var inGuild = Guild != null;
		if (!inGuild)
		{
			return false;
		}
		if (GuildInfo == null)
		{
			return false;
		}

		var JOIN_MASK = Group.GroupFlags.FLAG_CLOSED_GROUP | Group.GroupFlags.FLAG_REQUIRES_APPROVAL;
		// True when neither the closed flag nor the approval flag is set; in that case any member
		// may invite, otherwise officer rank is needed.
		var joinOpen = (Guild.properties.flags & JOIN_MASK) == Group.GroupFlags.NONE;
		var officerAccess = joinOpen || GroupController.Instance.IsUserOfficerOrHigher(InstanceController.PlayerID);

		var isMember = IsGuildMember(id);
		var isInvitee = IsGuildInvitee(id);
		var isRequestee = IsGuildJoinRequest(id);
		// A user already a member, invited or requesting cannot be invited again.
		var eligible = !isMember && !isInvitee && !isRequestee;

		return officerAccess && eligible;
	}

	public bool CanLeaveGuild()
	{
		// A leader can only leave a guild if they are its only member
		if (Guild == null)
		{
			return false;
		}
		if (GuildInfo == null)
		{
			return false;
		}

		// SingleOrDefault throws if the player appears more than once in members.
		var playerInfo = GuildInfo.members.Where(m => m.id == InstanceController.PlayerID).SingleOrDefault();
		if (playerInfo == null)
		{
			return false;
		}

		if ((playerInfo.flags & Group.MemberFlags.FLAG_LEADER) == Group.MemberFlags.FLAG_NORMAL)
		{
			return true;
		}
		else
		{
			// For example, a leader with 3 members gets false, and a leader alone gets true.
			return GuildInfo.members.Count == 1;
		}
	}
}
