// Stand-in for the service SDK (Rcs): initialisation, the main-thread callback pump and the service manager.
using System;
using System.Collections.Generic;

namespace Rcs
{
    public static class RCSSDK
    {
        public static class SdkVersion
        {
            public const string String = "stand-in-1.0";
        }

        public static void Initialize(string company, string product)
        {
        }
    }

    /// <summary>
    /// SDK callbacks are queued and delivered on the main thread by Update, which the game calls every frame.
    /// </summary>
    public static class Application
    {
        public const string ServerProduction = "local";
        static Queue<Action> sm_pending = new Queue<Action>();
        static bool sm_log;

        public static void EnableInternalLogger()
        {
            sm_log = true;
        }

        public static void Update()
        {
            for (int n = sm_pending.Count; n > 0; n--)
            {
                sm_pending.Dequeue()();
            }
        }

        internal static void Post(Action callback)
        {
            if (callback != null)
            {
                sm_pending.Enqueue(callback);
            }
        }

        internal static void Log(string text)
        {
            if (sm_log)
            {
                UnityEngine.Debug.Log("Rcs: " + text);
            }
        }
    }

    public class IdentitySessionParameters
    {
        public string ClientId { get; set; }
        public string ClientSecret { get; set; }
        public string ClientVersion { get; set; }
        public string ServerUrl { get; set; }
        public string DistributionChannel { get; set; }
    }

    public class StringDict : Dictionary<string, string>
    {
    }

    public class EventTokensDict : Dictionary<AppTrack.Event, string>
    {
    }

    public class ServiceManager
    {
        public enum ServiceAuthenticationMode
        {
            ModeSessionBased
        }

        readonly IdentitySessionParameters m_params;
        ServiceSession m_session;

        public ServiceManager(IdentitySessionParameters parameters, ServiceAuthenticationMode mode)
        {
            m_params = parameters;
        }

        public ServiceSession GetServiceSession()
        {
            return m_session = m_session ?? new ServiceSession(m_params);
        }

        public ServiceAnalytics GetServiceAnalytics()
        {
            return new ServiceAnalytics();
        }

        public ServiceAds GetServiceAds()
        {
            return new ServiceAds();
        }

        public ServiceAppTrack GetServiceAppTrack(AppTrack.Params parameters, bool debug = false)
        {
            return new ServiceAppTrack(parameters);
        }

        public ServicePayment GetServicePayment()
        {
            return new ServicePayment();
        }
    }
}
