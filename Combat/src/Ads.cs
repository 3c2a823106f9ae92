/*
 * Wraps the ad service that Bootstrap's service manager provides. Start registers the state and
 * reward handlers, opens a session and adds three placements. It also hooks a debug-menu action
 * and realtime debug messages. Callers check a Have* property, then call a Watch* method, which
 * stores their callbacks and shows that placement. The service reports back through OnStateChange
 * and OnRewardResult, which run and clear the stored callbacks, but only for the battle and shop
 * placements. Both reward placements share one pair of callback slots, so only the latest Watch
 * call's callbacks are kept.
 */
using UnityEngine;
using Rcs;

public class Ads : SingletonPersistentBehaviour<Ads>
{
	Rcs.ServiceAds m_adService;

	public readonly string BATTLE_REWARD_PLACEMENT = "RewardVideo.BattleEnd";
	public readonly string SHOP_HURRY_PLACEMENT = "RewardVideo.ShopHurry";
	public readonly string CROSS_PROMO_PLACEMENT = "MainMenuPopup";

	/// <summary>
	/// Set by WatchVideoReward or WatchShopSkip and shared by both reward placements; a second
	/// Watch call before the first ad ends overwrites it.
	/// </summary>
	private Ads.AdWatched m_adWatchedCallback = null;
	private Ads.AdHidden m_adHiddenCallback = null;

	void Start()
	{
		m_adService = SingletonPersistentBehaviour<Bootstrap>.Instance.SkynestServiceManager.GetServiceAds();
		// Both handlers are registered before the session starts and the placements are added, so
		// they are in place before any placement exists.
		m_adService.SetStateChangedHandler(OnStateChange);
		m_adService.SetRewardResultHandler(OnRewardResult);
		NewSession();
		m_adService.AddPlacement(BATTLE_REWARD_PLACEMENT);
		m_adService.AddPlacement(SHOP_HURRY_PLACEMENT);
		m_adService.AddPlacement(CROSS_PROMO_PLACEMENT);

		DebugMenu.AddAction(this, "Ads debug", () =>
		{
			Debug.Log("ads debug info: " + BATTLE_REWARD_PLACEMENT + " => " + m_adService.GetState(BATTLE_REWARD_PLACEMENT));
			Debug.Log("ads debug info: " + SHOP_HURRY_PLACEMENT + " => " + m_adService.GetState(SHOP_HURRY_PLACEMENT));
			Debug.Log("ads debug info: " + CROSS_PROMO_PLACEMENT + " => " + m_adService.GetState(CROSS_PROMO_PLACEMENT));
		});

		// These messages let the realtime connection add, show or query any placement name;
		// OnDestroy removes the listeners again.
		RealtimeConnection.AddListener<Ocean.Proto.DebugAdPlacement>( OnDebugAdPlacement );
		RealtimeConnection.AddListener<Ocean.Proto.DebugAdShow>( OnDebugAdShow );
		RealtimeConnection.AddListener<Ocean.Proto.DebugAdInfo>( OnDebugAdInfo );
	}
	
	public void NewSession() { m_adService.StartSession(); }

	public override void OnDestroy()
	{
		base.OnDestroy();

		RealtimeConnection.RemoveListenersForTarget(this);
	}
	
	void OnDebugAdPlacement( Ocean.Proto.DebugAdPlacement msg )
	{
		Debug.Log("Ads.OnDebugAdPlacement: " + msg.name );
		m_adService.AddPlacement(msg.name);
	}
	
	void OnDebugAdShow( Ocean.Proto.DebugAdShow msg )
	{
		Debug.Log("Ads.OnDebugAdShow: " + msg.name );
		m_adService.Show(msg.name);
	}
	
	void OnDebugAdInfo( Ocean.Proto.DebugAdInfo msg )
	{
		Debug.Log("Ads.OnDebugAdInfo: " + msg.name );
		Debug.Log("state=" + m_adService.GetState(msg.name));
	}

	void OnStateChange(string placement, Rcs.Ads.State state)
	{
		Debug.Log("Ads.OnStateChange p=" + placement + " s=" + state);

		// The cross-promo placement is filtered out here because it never has stored callbacks.
		if (placement == BATTLE_REWARD_PLACEMENT ||
			placement == SHOP_HURRY_PLACEMENT)
		{
			// NotWatchable is treated as the ad being closed. The hidden callback runs once and is
			// then cleared, so a later state change can't fire it again.
			if (state == Rcs.Ads.State.NotWatchable)
			{
				if (m_adHiddenCallback != null)
				{
					m_adHiddenCallback();
					m_adHiddenCallback = null;
				}
			}
		}
	}
	
	void OnRewardResult(string placement, Rcs.Ads.RewardResult result, string voucherId)
	{
		Debug.Log("Ads.OnRewardResult p=" + placement + " r=" + result + " v=" + voucherId);

		if (placement == BATTLE_REWARD_PLACEMENT || 
			placement == SHOP_HURRY_PLACEMENT)
		{
			// Only a completed reward runs the watched callback. Any other result leaves it stored
			// until the next Watch call replaces it.
			if (result == Rcs.Ads.RewardResult.RewardCompleted)
			{
				if (m_adWatchedCallback != null)
				{
					m_adWatchedCallback();
					m_adWatchedCallback = null;
				}
			}
		}
	}

	internal bool HaveVideoReward
	{
		get
		{
			// m_adService is assigned in Start, so before Start runs every Have* property reports
			// false instead of throwing.
			if (m_adService == null)
				return false;

			// Ready is the only state counted as available.
			return (m_adService.GetState(BATTLE_REWARD_PLACEMENT) == Rcs.Ads.State.Ready);
		}
	}

	internal bool HaveShopHurry
	{
		get
		{
			if (m_adService == null)
				return false;

			return (m_adService.GetState(SHOP_HURRY_PLACEMENT) == Rcs.Ads.State.Ready);
		}
	}

	internal bool HaveCrossPromo
	{
		get
		{
			if (m_adService == null)
				return false;

			return (m_adService.GetState(CROSS_PROMO_PLACEMENT) == Rcs.Ads.State.Ready);
		}
	}
	
	internal void WatchVideoReward(AdWatched onWatched, AdHidden onHidden = null)
	{
		m_adWatchedCallback = onWatched;
		m_adHiddenCallback = onHidden;

		m_adService.Show(BATTLE_REWARD_PLACEMENT);
	}

	internal void WatchShopSkip(AdWatched onWatched, AdHidden onHidden = null)
	{
		m_adWatchedCallback = onWatched;
		m_adHiddenCallback = onHidden;

		m_adService.Show(SHOP_HURRY_PLACEMENT);
	}
	
	/// <summary>
	/// No callbacks are stored for cross promo, so its results are only logged by the handlers.
	/// </summary>
	internal void WatchCrossPromo()
	{
		m_adService.Show(CROSS_PROMO_PLACEMENT);
	}
	
	public delegate void AdHidden();
	public delegate void AdWatched();
}
