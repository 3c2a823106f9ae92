// Stand-in for the service SDK (Rcs): analytics, ads and install tracking; events are kept in lists, nothing is sent.
using System;
using System.Collections.Generic;

namespace Rcs
{
    public class ServiceAnalytics
    {
    }

    public static class Analytics
    {
        public static readonly List<(string Name, StringDict Info)> Logged = new List<(string, StringDict)>();

        public static void Log(string name, StringDict info)
        {
            Logged.Add((name, info));
        }
    }

    public static class Ads
    {
        public enum State
        {
            NotWatchable,
            Ready
        }

        public enum RewardResult
        {
            RewardCompleted
        }
    }

    /// <summary>
    /// Every placement is ready once added; a shown ad completes with a reward, hides, and is ready again.
    /// </summary>
    public class ServiceAds
    {
        readonly Dictionary<string, Ads.State> m_states = new Dictionary<string, Ads.State>();
        Action<string, Ads.State> m_stateChanged;
        Action<string, Ads.RewardResult, string> m_rewardResult;

        public void SetStateChangedHandler(Action<string, Ads.State> handler)
        {
            m_stateChanged = handler;
        }

        public void SetRewardResultHandler(Action<string, Ads.RewardResult, string> handler)
        {
            m_rewardResult = handler;
        }

        public void StartSession()
        {
        }

        public void AddPlacement(string placement)
        {
            SetState(placement, Ads.State.Ready);
        }

        public Ads.State GetState(string placement)
        {
            Ads.State state;
            return m_states.TryGetValue(placement, out state) ? state : Ads.State.NotWatchable;
        }

        public void Show(string placement)
        {
            if (GetState(placement) != Ads.State.Ready)
            {
                return;
            }
            m_states[placement] = Ads.State.NotWatchable;
            string voucher = Guid.NewGuid().ToString("N");
            Application.Post(() => m_rewardResult?.Invoke(placement, Ads.RewardResult.RewardCompleted, voucher));
            Application.Post(() => m_stateChanged?.Invoke(placement, Ads.State.NotWatchable));
            SetState(placement, Ads.State.Ready);
        }

        void SetState(string placement, Ads.State state)
        {
            Application.Post(() =>
            {
                m_states[placement] = state;
                m_stateChanged?.Invoke(placement, state);
            });
        }
    }

    public static class AppTrack
    {
        public enum Event
        {
            Signup,
            Sale,
            PlayerProgress1,
            PlayerProgress2,
            PlayerProgress3,
            PlayerProgress4,
            PlayerProgress5
        }

        public class Params
        {
            public string Vendor { get; set; }
            public string ClientId { get; set; }
            public string PublisherId { get; set; }
        }
    }

    public class ServiceAppTrack
    {
        public static readonly List<(string Vendor, AppTrack.Event Event)> Tracked = new List<(string, AppTrack.Event)>();
        readonly AppTrack.Params m_params;
        EventTokensDict m_tokens;

        internal ServiceAppTrack(AppTrack.Params parameters)
        {
            m_params = parameters;
        }

        public void SetEventTokens(EventTokensDict tokens)
        {
            m_tokens = tokens;
        }

        public void TrackEvent(AppTrack.Event trackedEvent)
        {
            Tracked.Add((m_params.Vendor, trackedEvent));
        }
    }
}
