/*
 * Shows one group chat inside a dialog tab and lets the user send and receive messages there. The
 * Group setter switches the enabled and disabled panels and whether the input can be used.
 * OnSendMessage sends the typed text as a reliable Chat, addressed to OtherParty when that is set
 * and otherwise to Group. OnMessageReceived drops messages for other groups and, when OtherParty
 * is set, messages from anyone else. Chat text is stored in m_history and shown as a message view,
 * while invites, joins, kicks, leaves and denies become system lines that are not stored. Each
 * spawned view is parented under m_messageRoot and moved to first sibling.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using System.Linq;
using Ocean.Proto;
using static Ocean.Proto.Channel;

public class HubChatWindow : DialogTab<HubChatWindow>, IDropHandler, IPointerEnterHandler, IPointerExitHandler
{
	public GameObject m_messageRoot;
	public GameObject m_messageTemplate;
	public GameObject m_localMessageTemplate;
	public GameObject m_inviteTemplate;
    public GameObject m_systemMessageTemplate;
	public GameObject m_offerTemplate;
	public GameObject m_disabled;
	public GameObject m_enabled;
	public InputField m_editMessage;
    public Image m_selectedHighlight;
	public CanvasGroup m_inputArea;

	/// <summary>
	/// Null means no group is chosen; in that state nothing is sent and every incoming message is
	/// ignored.
	/// </summary>
	private GroupAddress? m_group;
	private HubChatShopOffer m_pendingOffer;
	/// <summary>
	/// Highest sequence seen so far; it is only raised through Math.Max, so a late message with a
	/// lower sequence cannot lower it.
	/// </summary>
	private uint m_latestMsgSequence;
	/// <summary>
	/// Holds only chat text entries; system events are displayed but never recorded here.
	/// </summary>
	private List<ChatMessage> m_history = new List<ChatMessage>();
   
    public GroupAddress? Group
    {
        get { return m_group; }
        set
        {
            // The panels are toggled only when both are assigned, but m_group is stored either
            // way, so message filtering still follows the new value.
            if (m_enabled != null && m_disabled != null)
            {
                m_disabled.SetActive(!value.HasValue);
                m_enabled.SetActive(value.HasValue);
                UIUtils.SetInteractable(m_inputArea, value.HasValue);
            }

            m_group = value;
        }
    }

    public GroupAddress? OtherParty { get; set; }

    protected override void OnEnable()
    {
        base.OnEnable();
    }

    private struct ChatMessage
    {
        public uint sender_id;
        public string sender;
        public string message;
    }

    public void OnSendMessage()
    {
        // Nothing is sent when no group is set or the field is empty, even if OtherParty is set.
        if(Group != null && m_editMessage.text != string.Empty)
        {
            var msg = new Chat()
            {
                message = m_editMessage.text
            };

			// In direct mode the message goes to the other party's address instead of the group,
			// which matches the receive filter that accepts only that party as sender.
			if (OtherParty != null)
				msg.Group = OtherParty.Value.Repr;
			else
				msg.Group = Group.Value.Repr;

			RealtimeConnection.Send(msg, Semantic.RELIABLE);
            // The field is cleared only after a send, so rejected input stays in the box.
            m_editMessage.text = string.Empty;
        }
    }

    public void OnMessageReceived(GroupMessage msg)
    {
		if (Group == null)
			return;

		// The group check comes first, so direct-mode messages are still dropped unless they carry
		// this window's group address.
		if (msg.Group != Group.Value.Repr)
			return;

		if (OtherParty != null)
		{
			if (msg.sender != OtherParty.Value.Repr)
				return;
		}

		GroupAddress sender = GroupAddress.FromRepr(msg.sender);

		if (msg.chat != null)
		{
			var chat = msg.chat;

			var chatmsg = new ChatMessage();
			chatmsg.sender_id = sender.GetUserId();
			chatmsg.message = chat.text;

            // The name is chosen in this order: the name on the message, then KnownUserNames by
            // user id, then the sender address as text.
            if (msg.sender_nameSpecified)
			    chatmsg.sender = msg.sender_name;
            else
            {
                // No sender name on the message. Try to resolve it.
                string name;
                if (GroupController.KnownUserNames.TryGetValue(sender.GetUserId(), out name))
                    chatmsg.sender = name;
                else
                    chatmsg.sender = sender.ToString();
            }

			m_history.Add(chatmsg);
			CreateChatMessage(chatmsg);
		}
		else if (msg.invite != null)
		{
			var invite = msg.invite;

			// Only an invite for the local player gets the interactive invitation view; anyone
			// else's invite becomes a system line with the invitee's name.
			if (invite.invitee == InstanceController.PlayerID)
			{
			    var go = Instantiate(m_inviteTemplate);
			    var gim = go.GetComponent<GuildInvitationMessage>();
			    gim.SetGuild(invite.group_properties.name);
			    // The index is taken before parenting, so it is child count plus one: the first
			    // view on an empty root gets 1 and the next gets 2.
			    gim.SetIndex(m_messageRoot.transform.childCount + 1);
				gim.SetGroup(GroupAddress.FromRepr(invite.Group));
			    go.transform.SetParent(m_messageRoot.transform, false);
			    go.transform.SetAsFirstSibling();
			    go.SetActive(true);	
			}
			else
				CreateSystemMessage("GUILD_MSG_USER_INVITED", invite.invitee_name);

            // No history for invitations.
        }
		else if (msg.join != null)
		{
			var join = msg.join;
            CreateSystemMessage("GUILD_MSG_JOINED", join.member_info.name);

            // No history for joins.
        }
		else if (msg.kick != null)
		{
			var kick = msg.kick;
            CreateSystemMessage("GUILD_MSG_KICKED", kick.kicked_name);

            // No history for kicks.
        }
        else if (msg.leave != null)
		{
			var leave = msg.leave;
            CreateSystemMessage("GUILD_MSG_LEFT", leave.leaver_name);

            // No history for leaves.
        }
		else if (msg.offer != null)
		{
			//Not yet in use.
		}
		else if (msg.deny != null)
		{
			var deny = msg.deny;
            CreateSystemMessage("GUILD_MSG_DENIED", deny.denied_name);

            // No history for denies.
        }

        // Updated for every message that passes the filters, including payload types that produce
        // no view.
        m_latestMsgSequence = Math.Max(m_latestMsgSequence, msg.sequence);
    }

    private void CreateChatMessage(ChatMessage chatmsg)
    {
		GameObject go;
		// The local template is used when the sender's user id is a key in InstanceController's
		// Players; all other senders get the normal template.
		if (SingletonBehaviour<InstanceController>.Instance.Players.ContainsKey(chatmsg.sender_id))
			go = GameObject.Instantiate(m_localMessageTemplate);
		else
			go = GameObject.Instantiate(m_messageTemplate);

        var gcm = go.GetComponent<HubChatMessage>();
        gcm.SetSender(chatmsg.sender);
        gcm.SetMessage(chatmsg.message);
        gcm.SetIndex(m_messageRoot.transform.childCount + 1);
        go.transform.SetParent(m_messageRoot.transform, false);
        go.transform.SetAsFirstSibling();
        go.SetActive(true);
    }

    private void CreateSystemMessage(string text_id, string name)
    {
        var go = Instantiate(m_systemMessageTemplate);
        var gsm = go.GetComponent<SystemChatMessage>();
        gsm.SetMessage(text_id, name);
        gsm.SetIndex(m_messageRoot.transform.childCount + 1);
        go.transform.SetParent(m_messageRoot.transform, false);
        go.transform.SetAsFirstSibling();
        go.SetActive(true);
    }

    private void CreateOwnOfferMessage(ShopItemIcon item)
    {
        var go = GameObject.Instantiate(m_offerTemplate);
        // Only the most recently created offer is kept in this field.
        m_pendingOffer = go.GetComponent<HubChatShopOffer>();
        m_pendingOffer.Item = item;
        m_pendingOffer.transform.SetParent(m_messageRoot.transform, false);
        m_pendingOffer.transform.SetAsFirstSibling();

        // The clone loses its CanvasGroup and Draggable, is sized 104 by 104 through a
        // LayoutElement, and opens item info in View mode when clicked.
        var icon = item.Clone();
        GameObject.Destroy(icon.GetComponent<CanvasGroup>());
        icon.transform.SetParent(m_pendingOffer.transform, false);
        var le = icon.gameObject.AddComponent<LayoutElement>();
        le.preferredWidth = 104;
        le.preferredHeight = 104;
        GameObject.Destroy(icon.GetComponent<Draggable>());
        icon.m_itemIcon.GetComponent<BaseItemIcon>().OpenInfoFromClick(ItemInfoDialog.Mode.View, null);

        go.SetActive(true);
    }

	public void OnDrop(PointerEventData data)
    {
    }

	public void OnPointerEnter(PointerEventData data)
	{
	}

	public void OnPointerExit(PointerEventData data)
	{
	}
}
