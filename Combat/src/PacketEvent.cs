/// <summary>What happened to a packet; PacketCounters counts each.</summary>
public enum PacketEvent
{
    Send,
    Recv,
    Resend,
    SendAck,
    RecvAck,
    Drop,
    Duplicate,
}
