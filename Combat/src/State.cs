/// <summary>
/// Plain holder of four unsigned 32-bit values with no behaviour.
/// </summary>
public class State
{
	public uint LowSequence;
	public uint Epoch;
	public uint AckCounter;
	public uint Window;
}
