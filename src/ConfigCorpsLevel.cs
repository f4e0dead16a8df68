using UnityEngine;

/// <summary>
/// Config corps level line.
/// </summary>
public class ConfigCorpsLevelLine
{

	public int Level;

	public int Activeness;

	public int MaxMember;

	public int Tribute;

	public int MallItemCnt;

	public string Disp;

}

/// <summary>
/// Config corps level.
/// </summary>
public class ConfigCorpsLevel : ConfigBase<ConfigCorpsLevelLine>
{

	/// <summary>
	/// Guild levels keyed by Level.
	/// </summary>
	private ConfigCorpsLevel() : base("Level")
	{

	}

}
