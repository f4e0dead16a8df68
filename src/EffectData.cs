/// <summary>
/// Data record that adds an integer timeout to the inherited id.
/// </summary>
public class EffectData : BaseData
{
	public int timeout;
}
