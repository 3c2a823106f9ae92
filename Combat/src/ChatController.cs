/*
 * Drives the hub chat panel. It slides the window in and out, sends incoming group messages to the
 * global, guild, friend and inbox windows, and keeps an unread count. The guild's read position is
 * kept in PlayerPrefs as the latest seen message sequence, together with the guild id it belongs
 * to. ShowUnreadGuildMessages uses it to add unread messages at start, and selecting the guild tab
 * uses it to request the missing history. Group status messages attach the guild window to a new
 * or changed guild and detach it when that guild is left or disbanded.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Ocean;
using Ocean.Data;
using Ocean.Proto;
using UnityEngine;
using UnityEngine.UI;
using Vector2 = UnityEngine.Vector2;

public class ChatController : MonoBehaviour
{
  public RectTransform m_animationRoot;
  public GameObject m_window;
  public HubChatWindow m_globalChat;
  public HubChatWindow m_guildChat;
  public HubChatWindow m_friendChat;
  public HubChatWindow m_inbox;
  public CountBubble m_unreadMessages;

  private float m_direction;
  private float m_time;
  private bool m_animating;
  private float m_animationLength = 0.5f;  

  void Start()
  {
    m_window.SetActive(false);

    RealtimeConnection.AddListener<GroupMessage>(OnGroupMessage);
    RealtimeConnection.AddListener<GroupStatus>(OnGroupStatus);

    m_globalChat.Group = default(GroupAddress);

    if (SingletonPersistentBehaviour<GroupController>.Instance.Guild != null)
    {
      m_guildChat.Group = GroupAddress.FromRepr(SingletonPersistentBehaviour<GroupController>.Instance.Guild.Group);
      m_guildChat.OnSelect = delegate(DialogTab<HubChatWindow> tab) {
        //
        // Download group history since its last seen message
        //
        int available = (int)SingletonPersistentBehaviour<GroupController>.Instance.GuildInfo.latest_message_sequence;
        // Requests only sequences seen+1 through available, then marks them all as seen. For
        // example, seen 5 and available 8 requests 6 to 8 and stores 8.
        int seen = PlayerPrefs.GetInt("latest_seen_guild_message_sequence", 0);
        if (available > seen)
        {
          RealtimeConnection.Send(new DownloadMessages
          {
            address = m_guildChat.Group.Value.Repr,
            begin = (uint)(seen + 1),
            end = (uint)available,
          });

          PlayerPrefs.SetInt("latest_seen_guild_message_sequence", available);
        }
    };

      StartCoroutine(ShowUnreadGuildMessages());
    }

    if (SingletonPersistentBehaviour<GroupController>.Instance.Fleet != null)
    {
    }

    m_inbox.Group = new GroupAddress(Ocean.Data.Group.Type.Player, InstanceController.PlayerID);
  }

  IEnumerator ShowUnreadGuildMessages()
  {
    // Waits over frames until the guild info has arrived.
    while (SingletonPersistentBehaviour<GroupController>.Instance.GuildInfo == null)
    {
      yield return null;
    }

    // reset if different guild
    uint seen_guild = (uint)PlayerPrefs.GetInt("latest_seen_guild_message_sequence_guildid", 0);
    // The stored read position belongs to a single guild id, so it restarts from zero when the
    // player's guild has changed.
    if (seen_guild != SingletonPersistentBehaviour<GroupController>.Instance.GuildAddress.Value.Id)
    {
      PlayerPrefs.SetInt("latest_seen_guild_message_sequence", 0);
      PlayerPrefs.SetInt("latest_seen_guild_message_sequence_guildid", (int)SingletonPersistentBehaviour<GroupController>.Instance.GuildAddress.Value.Id);
    }

    // set unread
    int available = (int)SingletonPersistentBehaviour<GroupController>.Instance.GuildInfo.latest_message_sequence;
    int seen = PlayerPrefs.GetInt("latest_seen_guild_message_sequence", 0);

    if (available > seen)
      m_unreadMessages.Count += available - seen;
  }
  
  void OnDestroy()
  {
    RealtimeConnection.RemoveListenersForTarget(this);
  }

  public void Open()
  {
    m_unreadMessages.Count = 0;

    m_window.SetActive(true);

    m_direction = 1f;
    // The panel is sized to a third of its parent's width each time it opens.
    m_animationRoot.sizeDelta = new Vector2((m_animationRoot.parent.transform as RectTransform).sizeDelta.x / 3, m_animationRoot.sizeDelta.y);

    // Only one animation coroutine runs at a time. A running one reads m_direction every frame, so
    // opening or closing mid-slide reverses it from where it is.
    if (!m_animating)
    {
      m_animating = true;
      StartCoroutine(AnimateDialog());
    }
  }

  public void Close()
  {
    m_direction = -1f;
    if (!m_animating)
    {
      m_animating = true;
      StartCoroutine(AnimateDialog());
    }
  }

  IEnumerator AnimateDialog()
  {
    var closed = new Vector2(-m_animationRoot.sizeDelta.x, m_animationRoot.anchoredPosition.y);
    var open = new Vector2(0f, m_animationRoot.anchoredPosition.y);

    do
    {
      // m_time persists between runs and moves toward 0 when closing or toward m_animationLength
      // when opening. SmoothStep clamps the ratio, so overshoot in the last frame does not move
      // the panel past its ends.
      m_time += Time.deltaTime * m_direction;
      m_animationRoot.anchoredPosition = Vector2.Lerp(closed, open, Mathf.SmoothStep(0f, 1f, m_time / m_animationLength));
      yield return null;

    } while((m_direction < 0 && m_time > 0) || (m_direction > 0 && m_time < m_animationLength));
    
    // The window is hidden only after a finished close.
    if (m_time <= 0f)
    {
      m_window.SetActive(false);
    }

    m_animating = false;
  }

  void OnGroupMessage(GroupMessage msg)
  {
    // Messages received while the window is open, and historical ones, do not raise the unread
    // count.
    if (!m_window.activeSelf && !msg.historical)
    {
      m_unreadMessages.Count++;
    }

    m_globalChat.OnMessageReceived(msg);
    m_guildChat.OnMessageReceived(msg);
    m_friendChat.OnMessageReceived(msg);

    var addr = GroupAddress.FromRepr(msg.Group);
    // The inbox receives only invites addressed to this player that are not approvals.
    if (addr.IsSelf() && msg.invite != null && !msg.invite.is_approval)
    {
      m_inbox.OnMessageReceived(msg);
    }
  }

  void OnGroupStatus(GroupStatus st)
  {
    var group = GroupAddress.FromRepr(st.Group);
    switch (st.code)
    {
    case GroupStatus.StatusCode.Created:
    case GroupStatus.StatusCode.Patched:
      if (group.Type == Ocean.Data.Group.Type.Guild)
      {
        m_guildChat.Group = GroupAddress.FromRepr(SingletonPersistentBehaviour<GroupController>.Instance.Guild.Group);
      }
      else if (group.Type == Ocean.Data.Group.Type.Fleet)
      {
      }
      break;
    case GroupStatus.StatusCode.Disbanded:
    case GroupStatus.StatusCode.Left:
      // Guild chat is detached only when the guild that went away is the one shown.
      if (group.Type == Ocean.Data.Group.Type.Guild && group == m_guildChat.Group)
      {
        m_guildChat.Group = null;
      }
      break;
    }
  }
}

public static class GroupExt
{
  /// <summary>
  /// True for a player-type address whose user id is the local player's.
  /// </summary>
  public static bool IsSelf(this GroupAddress addr)
  {
    return addr.Type == Ocean.Data.Group.Type.Player && addr.GetUserId() == InstanceController.PlayerID;
  }
}
