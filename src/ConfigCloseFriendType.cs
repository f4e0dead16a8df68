using UnityEngine;

/// <summary>
/// Config close friend type line.
/// </summary>
public class ConfigCloseFriendTypeLine
{
    public int ID;
    public string displayName;
    public int RelationID;
    public string Icon;
    public string textcolor;

}

/// <summary>
/// Config close friend type.
/// </summary>
class ConfigCloseFriendType : ConfigBase<ConfigCloseFriendTypeLine>
{

	/// <summary>
	/// Relation types keyed by ID.
	/// </summary>
	public ConfigCloseFriendType() : base("ID")
    {
    }
}
