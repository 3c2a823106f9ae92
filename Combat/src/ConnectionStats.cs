/*
 * Debug overlay that rewrites a text box every frame with live connection statistics. It returns
 * early, keeping the old text, when the RealtimeConnection singleton or its RTC is missing.
 */
using UnityEngine;

public class ConnectionStats : MonoBehaviour
{
    public UnityEngine.UI.Text TextBox;

    void Update()
    {
        var rtc = SingletonPersistentBehaviour<RealtimeConnection>.Instance;
        if (rtc == null)
        {
            return;
        }

        var realtime = rtc.RTC;
        if (realtime == null)
        {
            return;
        }

        var stats = "Send: {0:F2}KBps\n" +
                    "Receive: {1:F2}KBps\n" +
                    "Ping: {2}msec\n" +
                    "Instance age: {3}\n" +
                    "Wrapped clock: {4}\n" +
                    "Time since recv() success: {5:F2}\n" +
                    "Unconfirmed: {6}";

        // Dividing byte rates by 1024 gives the KBps shown, and dividing the round trip by 1000
        // and truncating gives the whole milliseconds the label names. Instance age is the
        // instance's local clock mapped to remote time and divided by one million.
        TextBox.text = string.Format(stats,
                                     realtime.TXBps.Mean / 1024,
                                     realtime.RXBps.Mean / 1024,
                                     (int)(realtime.RTT.Roundtrip / 1000.0),
                                     realtime.TimeSync.LocalToRemote(realtime.InstanceLocalClock) / 1000000.0,
                                     SyncedTime.FrameFixedNow.SecondsWrapped,
                                     realtime.TimeSinceLastPacket,
                                     realtime.Unconfirmed);
    }
}
