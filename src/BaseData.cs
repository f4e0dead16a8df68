/// <summary>
/// Base record with a public string id that its subclasses inherit.
/// </summary>
public class BaseData
{
	public string id;
}
