/*
 * Drives the combat overlay from instance events and realtime messages. Add and remove events for
 * the local player's ID set or clear the player boat, which switches between the controls and the
 * observer view with its exit button. ArenaState messages switch between the pre-battle, battle,
 * ended and post-battle panels. In the post-battle state it waits for an arena result before
 * swapping in the results screen. Update copies the player boat's HP into the healthbar each
 * frame, and OnDestroy undoes the subscriptions made in Start.
 */
using System.Collections;
using System.Collections.Generic;
using Ocean.Data;
using Ocean.Proto;
using UnityEngine;
using UnityEngine.UI;

public class CombatHUD : SingletonBehaviour<CombatHUD>
{
	public GameObject m_killMessagePrefab;
	public GameObject m_controls;
	public Healthbar m_playerHealthbar;
	public PlayerDamagedIndicator m_playerDamaged;
	public GameObject m_preBattle;
	public GameObject m_observer;
	public GameObject m_battleHasEnded;
	public GameObject m_messages;
	public GameObject m_resultsPrefab;
	public GameObject m_exitButton;
	public Transform m_buffs;
	public Transform m_debuffs;

	private PlayerBoat m_playerBoat;
	private FlightMode m_flightMode;

	private void Start()
	{
		// The debug toggle hides the HUD and turns on the free-flight camera together, and the
		// reverse.
		DebugMenu.AddToggle(this, "CombatHUD", true, (enable) =>
		{
			gameObject.SetActive(enable);

			EnableFlightMode(!enable);
		});

		DebugMenu.AddAction(this, "Leave instance", () =>
		{
			InstanceController.Exit();
		});

		InstanceController.OnBoatAdded += OnBoatAdded;
		InstanceController.OnBoatRemoved += OnBoatRemoved;
		InstanceController.OnPlayerDeath += OnPlayerDeath;
		RealtimeConnection.AddListener<Stun>(OnStun);
		RealtimeConnection.AddListener<ArenaState>(OnArenaState);
		m_flightMode = SingletonBehaviour<SimpleCamera>.Instance.gameObject.GetComponentInChildren<FlightMode>();
		m_flightMode.gameObject.SetActive(false);
	}

	public override void OnDestroy()
	{
		base.OnDestroy();
		InstanceController.OnBoatAdded -= OnBoatAdded;
		InstanceController.OnBoatRemoved -= OnBoatRemoved;
		InstanceController.OnPlayerDeath -= OnPlayerDeath;
		// Static events keep a reference to this instance, so they must be unsubscribed here or
		// they would call into a destroyed HUD.
		RealtimeConnection.RemoveListenersForTarget(this);
		DebugMenu.Remove(this);
	}

	/// <summary>
	/// While flying, the player boat's sail camera and aiming are turned off so they do not fight
	/// the flight camera; with no boat only the flight camera changes.
	/// </summary>
	private void EnableFlightMode(bool value)
	{
		m_flightMode.gameObject.SetActive(value);
		if (m_playerBoat != null)
		{
			m_playerBoat.GetComponent<SailCameraController>().enabled = !value;
			m_playerBoat.GetComponentInChildren<OffsetAiming>().enabled = !value;
		}
	}

	private void OnStun(Stun msg)
	{
		SkillSystem.SetStun(msg.frame, msg.frame + msg.duration);
	}

	private void OnBoatAdded(Boat boat)
	{
		if (boat.Player.ID == InstanceController.PlayerID)
		{
			SetPlayerBoat(boat as PlayerBoat);
		}
	}

	private void OnBoatRemoved(Boat boat)
	{
		if (boat.Player.ID == InstanceController.PlayerID)
		{
			SetPlayerBoat(null);
		}
	}

	private void OnPlayerDeath(InstanceController.DeathReason reason, InstanceController.Player killed, InstanceController.Player killer)
	{
		if (reason == InstanceController.DeathReason.KILLED)
		{
			GameObject go = Instantiate(m_killMessagePrefab);
			KillMessage km = go.GetComponent<KillMessage>();
			km.Init(killed, killer);
			go.transform.SetParent(m_messages.transform, false);
			// First sibling puts the newest kill message at the top of the message list's order.
			go.transform.SetAsFirstSibling();
		}
	}

	public void SetPlayerBoat(PlayerBoat pb)
	{
		m_playerBoat = pb;
		EnableControls(pb != null);
	}

	private void EnableControls(bool enable)
	{
		m_controls.SetActive(enable);
		m_observer.SetActive(!enable);
		ShowExitButton(!enable);
	}

	public void Update()
	{
		if (m_playerBoat != null)
		{
			if (m_playerBoat.HP != null)
			{
				// The healthbar still shows last frame's HP, so the difference is this frame's
				// change; e.g. bar 80, HP 60, max 200 gives damage -20 and a hit fraction of 0.1.
				float damage = m_playerBoat.HP.Value - m_playerHealthbar.Value();
				if (damage < 0.0f)
				{
					m_playerDamaged.DamageReceived(-damage / (float)m_playerBoat.Player.HP);
				}
				m_playerHealthbar.SetValue(m_playerBoat.HP.Value, true);
				m_playerHealthbar.SetMaxValue((int)m_playerBoat.Player.HP, true);
			}
		}
	}

	void OnArenaState(ArenaState msg)
	{
		switch (msg.state)
		{
			case ArenaState.State.PRE_BATTLE:
				// EnableControls(false) would show the observer panel and exit button; the next
				// two lines hide them again for pre-battle.
				EnableControls(false);
				m_exitButton.SetActive(false);
				m_observer.SetActive(false);
				m_preBattle.SetActive(true);
				break;
			case ArenaState.State.BATTLE:
				EnableControls(m_playerBoat != null);
				m_preBattle.SetActive(false);
				break;
			case ArenaState.State.BATTLE_HAS_ENDED:
				EnableControls(m_playerBoat != null);
				m_preBattle.SetActive(false);
				m_battleHasEnded.SetActive(true);
				break;
			case ArenaState.State.POST_BATTLE:
				EnableControls(false);
				m_preBattle.SetActive(false);
				StartCoroutine(GotToPostBattle());
				break;
		}
	}

	IEnumerator GotToPostBattle()
	{
		// Checks once per frame until the arena result exists, so the results prefab has data to
		// show.
		while (SingletonBehaviour<ArenaController>.Instance.ArenaResult == null)
		{
			yield return null;
		}
		m_observer.SetActive(false);
		m_battleHasEnded.SetActive(false);
		gameObject.SetActive(false);
		Instantiate(m_resultsPrefab);
	}

	public void ShowExitButton(bool show)
	{
		m_exitButton.SetActive(show);
	}

	public void AddBuffIcon(BuffIcon icon, bool isBuff)
	{
		if (isBuff)
		{
			icon.transform.SetParent(m_buffs, false);
		}
		else
		{
			icon.transform.SetParent(m_debuffs, false);
			// Debuffs go to the front of their list; buffs are appended at the end of theirs.
			icon.transform.SetAsFirstSibling();
		}
	}

	public void RemoveBuffIcon(BuffIcon icon)
	{
		Destroy(icon.gameObject);
	}
}
