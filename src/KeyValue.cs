/// <summary>
/// Mutable generic pair of public key and value fields, built empty or set together.
/// </summary>
public class KeyValue<TKey, TValue>
{
	public TKey key;

	public TValue value;

	public KeyValue()
	{
	}

	public KeyValue(TKey key, TValue value)
	{
		this.key = key;
		this.value = value;
	}
}
