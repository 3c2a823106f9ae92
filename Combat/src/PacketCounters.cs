public class PacketCounters
{
	public long[] Counters = new long[7];

	public void Add(PacketEvent ev)
	{
		// The event value is used directly as an index, so it must lie between 0 and 6.
		this.Counters[(int)ev]++;
	}
}
