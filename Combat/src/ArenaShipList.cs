/*
 * Shows one status icon per ship of the local player's team or of the enemy team, chosen by
 * m_playerTeam. When InstanceController reports a death in that team, it marks the matching icon
 * dead and moves it.
 */
using UnityEngine;
using System.Collections.Generic;

public class ArenaShipList : MonoBehaviour
{
public bool m_playerTeam;
public GameObject m_classIconPrefab;
private uint m_team;

private void Start()
{
if (ArenaController.Instance == null)
{
enabled = false;
return;
}

// Removed again in OnDestroy so the event no longer calls into a destroyed list.
InstanceController.OnPlayerDeath += OnPlayerDeath;

m_team = m_playerTeam ? SingletonBehaviour<InstanceController>.Instance.PlayerTeam : SingletonBehaviour<InstanceController>.Instance.EnemyTeam;

var players = InstanceController.ArenaInfo.teams[(int)m_team].players;
for (var i = 0; i < players.Count; i++)
{
var go = Instantiate(m_classIconPrefab);
var icon = go.GetComponent<StatusBarPlayerIndicator>();
icon.Init(BaseItemRow.GetRow<ShipRow>(players[i].ship), InstanceController.ArenaInfo.teams[(int)m_team].players[i].name);
go.transform.SetParent(transform, false);

// Icons are keyed by user_id, which OnPlayerDeath looks up with the killed player's ID.
m_icons[InstanceController.ArenaInfo.teams[(int)m_team].players[i].user_id] = icon;
}
}

private void OnDestroy()
{
InstanceController.OnPlayerDeath -= OnPlayerDeath;
}

private void OnPlayerDeath(InstanceController.DeathReason reason, InstanceController.Player killed, InstanceController.Player killer)
{
  if (m_team == killed.Team)
  {
    m_icons[killed.ID].SetDead(true);
    // Dead icons gather at the start of the friendly list and at the end of the enemy list.
    if (m_playerTeam)
    {
      m_icons[killed.ID].transform.SetAsFirstSibling();
    }
    else
    {
        m_icons[killed.ID].transform.SetAsLastSibling();
        }
    }
}

private System.Collections.Generic.Dictionary<uint, StatusBarPlayerIndicator> m_icons = new System.Collections.Generic.Dictionary<uint, StatusBarPlayerIndicator>();
}
