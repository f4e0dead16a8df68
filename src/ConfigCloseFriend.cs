/*
 * Defines close-friend intimacy tiers keyed by ID. The tens digit of ID (ID / 10) groups rows by
 * relation type, and value is the intimacy threshold of each tier.
 */
using UnityEngine;

/// <summary>
/// Config close friend line.
/// </summary>
public class ConfigCloseFriendLine
{
	public int ID;

	public string DisplayName;

	public int value;

	public string headbound;

	public float TeamExpAdd;

	public float TeamGoldAdd;

	public string Icon;

    public string background;

    public string textcolor;
}

/// <summary>
/// Config close friend.
/// </summary>
class ConfigCloseFriend : ConfigBase<ConfigCloseFriendLine>
{
	public ConfigCloseFriend() : base("ID")
    {
    }

	/// <summary>
	/// Integer division groups rows by type, so ID 23 belongs to type 2. The method returns the
	/// last row in sheet order of that type whose threshold is at or below value. It returns null
	/// when value is below every threshold.
	/// </summary>
	public ConfigCloseFriendLine GetCurrentLine(int type, int value)
    {
        ConfigCloseFriendLine ret = null;
		for (var i = 0; i < this.m_dataArr.Length; i++)
        {
			if (m_dataArr [i].ID / 10 == type && m_dataArr [i].value <= value) {
				ret = m_dataArr [i];
			}
		}
        return ret;
    }

	/// <summary>
	/// Returns the first row of the type, in sheet order, whose threshold is above value. It
	/// returns null when none is.
	/// </summary>
	public ConfigCloseFriendLine GetNextLine(int type, int value)
    {
		for (var i = 0; i < this.m_dataArr.Length; i++)
        {
			if (m_dataArr [i].ID / 10 == type && m_dataArr [i].value > value) {
				return m_dataArr [i];
			}
		}
        return null;
    }
}
