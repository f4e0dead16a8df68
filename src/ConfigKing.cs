/*
 * Gun king rule table; Get(level) calls GetLine(level + 1), so level 0 requests 1.
 */
using UnityEngine;

/// <summary>
///国王模式规则
/// </summary>

class ConfigKing: ConfigBase<TDGunKingRule>
{

	public ConfigKing() : base("ID")
    {

    }
	public TDGunKingRule Get(int level)
	{
		return GetLine (level+1);
	}
}
