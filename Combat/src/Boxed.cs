/// <summary>
/// Wraps a value in a reference object, printing "null" when unset.
/// </summary>
public class Boxed<T>
{
	public T Value;

	public override string ToString() { return Value != null ? Value.ToString() : "null"; }
}
