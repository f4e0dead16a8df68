using System;
using UnityEngine;

/// <summary>
/// Td corps mission.
/// </summary>

[Serializable]
internal class TDCorpsMission
{
	public int ID;

	public int Type;

	public int Count;

	public string Desc;

	public string GoSystem;

	public string Icon;

    /// <summary>
    /// [军团]奖励军团币
    /// </summary>
	public int CorpsCoin;

    /// <summary>
    /// [军团]奖励军团活跃度
    /// </summary>
	public int Activeness;

    /// <summary>
    /// 是否可见
    /// </summary>
    public bool Visible;
	
	/// <summary>
	/// [军团]玩家进度
	/// </summary>
	public int Limits;

	/// <summary>
	/// Level lists the applicable levels for the mission.
	/// </summary>
	public int[] Level;
}

/// <summary>
/// Config corps mission.
/// </summary>
class ConfigCorpsMission : ConfigBase<TDCorpsMission>
{
	/// <summary>
	/// Guild missions keyed by ID.
	/// </summary>
	public ConfigCorpsMission() : base("ID")
	{

	}
}
