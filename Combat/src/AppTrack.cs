/*
 * Creates two app-tracking services from Bootstrap's service manager at Start. The first gets a
 * table mapping tracking events to event tokens; the second gets client and publisher ids. It
 * listens for captain level-up messages and reports milestone levels as progress events, to the
 * first tracker only. Listeners are removed when the object is destroyed.
 */
using UnityEngine;


using Rcs;

public class AppTrack : SingletonPersistentBehaviour<AppTrack>
{
	Rcs.ServiceAppTrack m_adjustTracker;
	Rcs.ServiceAppTrack m_comscoreTracker;

	private readonly string ADJUST_APP_TOKEN = "YOUR_ADJUST_APP_TOKEN";

	private readonly string EVENT_TOKEN_SIGNUP = "YOUR_ADJUST_EVENT_TOKEN_SIGNUP";
	private readonly string EVENT_TOKEN_SALE = "YOUR_ADJUST_EVENT_TOKEN_SALE";
	private readonly string EVENT_TOKEN_CAPTAIN_LEVEL_5 = "YOUR_ADJUST_EVENT_TOKEN_LEVEL_5";
	private readonly string EVENT_TOKEN_CAPTAIN_LEVEL_10 = "YOUR_ADJUST_EVENT_TOKEN_LEVEL_10";
	private readonly string EVENT_TOKEN_CAPTAIN_LEVEL_15 = "YOUR_ADJUST_EVENT_TOKEN_LEVEL_15";
	private readonly string EVENT_TOKEN_CAPTAIN_LEVEL_20 = "YOUR_ADJUST_EVENT_TOKEN_LEVEL_20";
	private readonly string EVENT_TOKEN_CAPTAIN_LEVEL_25 = "YOUR_ADJUST_EVENT_TOKEN_LEVEL_25";

	private readonly string COMSCORE_CLIENT_ID = "YOUR_COMSCORE_CLIENT_ID";
	private readonly string COMSCORE_PUBLISHER_ID = "YOUR_COMSCORE_PUBLISHER_ID";

	void Start()
	{
		// Passed only to the first GetServiceAppTrack call; the second call omits this argument.
		bool debug = false;
		m_adjustTracker = SingletonPersistentBehaviour<Bootstrap>.Instance.SkynestServiceManager.GetServiceAppTrack(new Rcs.AppTrack.Params { Vendor = "Adjust", ClientId = ADJUST_APP_TOKEN }, debug );
		// Maps each event enum later given to TrackEvent to its token; the five progress events
		// stand for captain levels 5, 10, 15, 20 and 25.
		m_adjustTracker.SetEventTokens(new EventTokensDict{
			{ Rcs.AppTrack.Event.Signup, EVENT_TOKEN_SIGNUP },
			{ Rcs.AppTrack.Event.Sale, EVENT_TOKEN_SALE },
			{ Rcs.AppTrack.Event.PlayerProgress1, EVENT_TOKEN_CAPTAIN_LEVEL_5 },
			{ Rcs.AppTrack.Event.PlayerProgress2, EVENT_TOKEN_CAPTAIN_LEVEL_10 },
			{ Rcs.AppTrack.Event.PlayerProgress3, EVENT_TOKEN_CAPTAIN_LEVEL_15 },
			{ Rcs.AppTrack.Event.PlayerProgress4, EVENT_TOKEN_CAPTAIN_LEVEL_20 },
			{ Rcs.AppTrack.Event.PlayerProgress5, EVENT_TOKEN_CAPTAIN_LEVEL_25 }
		});

		m_comscoreTracker = SingletonPersistentBehaviour<Bootstrap>.Instance.SkynestServiceManager.GetServiceAppTrack(new Rcs.AppTrack.Params { Vendor = "ComScore", ClientId = COMSCORE_CLIENT_ID, PublisherId = COMSCORE_PUBLISHER_ID } );
		// Registered after both trackers are assigned, so a level-up message finds m_adjustTracker
		// set.
		RealtimeConnection.AddListener<Ocean.Proto.CaptainLevelUp>( onCaptainLevelUp );
	}

	private void onCaptainLevelUp( Ocean.Proto.CaptainLevelUp msg )
	{
		// Only levels 5 to 25 in steps of five are tracked. For example, level 15 tracks
		// PlayerProgress3, while level 12 or 30 falls through and is ignored.
		switch (msg.level)
		{
		case 5:
			m_adjustTracker.TrackEvent( Rcs.AppTrack.Event.PlayerProgress1 );
			break;
		case 10:
			m_adjustTracker.TrackEvent( Rcs.AppTrack.Event.PlayerProgress2 );
			break;
		case 15:
			m_adjustTracker.TrackEvent( Rcs.AppTrack.Event.PlayerProgress3 );
			break;
		case 20:
			m_adjustTracker.TrackEvent( Rcs.AppTrack.Event.PlayerProgress4 );
			break;
		case 25:
			m_adjustTracker.TrackEvent( Rcs.AppTrack.Event.PlayerProgress5 );
			break;
		}
	}

	public override void OnDestroy()
	{
		base.OnDestroy();

		// Drops every realtime listener registered with this object as its target.
		RealtimeConnection.RemoveListenersForTarget(this);
	}
}
