/// <summary>
/// The wire sequence at offset 4: bits 0-20 the low sequence, 21-30 the channel id, 31 set on a
/// packet that only carries an ack.
/// </summary>
public struct Sequence
{
    public uint WireData;

    public int Id { get { return (int)((WireData >> 21) & 0x3FF); } }
    public uint Low { get { return WireData & 0x1FFFFF; } }
    public bool IsAck { get { return (WireData & 0x80000000u) != 0; } }

    public static Sequence Make(int id, uint fullSequence, bool ack)
    {
        return new Sequence() { WireData = (ack ? 0x80000000u : 0u) | ((uint)id << 21) | (fullSequence & 0x1FFFFF) };
    }
}
