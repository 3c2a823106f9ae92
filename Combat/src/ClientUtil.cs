public static class ClientUtil
{
    /// <summary>Called for every packet event of a connection; counts it.</summary>
    public static void LogMessage(PacketEvent ev, uint sequence, ushort opcode, int channel, RTC rtc, object message, int length)
    {
        rtc.Counters.Add(ev);
    }
}
