// Stand-in for the Flurry analytics agent (Java class com.flurry.android.FlurryAgent): keeps the calls it gets.
using System.Collections.Generic;

namespace com.flurry.android
{
    public static class FlurryAgent
    {
        public static readonly List<string> Calls = new List<string>();

        public static void setLogEnabled(bool enabled)
        {
            Calls.Add("setLogEnabled");
        }

        public static void init(object context, string apiKey)
        {
            Calls.Add("init");
        }

        public static void onStartSession(object context)
        {
            Calls.Add("onStartSession");
        }

        public static void onEndSession(object context)
        {
            Calls.Add("onEndSession");
        }
    }
}
