using System;
using UnityEngine;

/// <summary>
/// Config credit line.
/// </summary>
[Serializable]
public class ConfigCreditLine
{

	public int ID;

	public int Credit;

	public string GameMode;

	public string Reason;

	public string Desc;

}

/// <summary>
/// Config credit.
/// </summary>
public class ConfigCredit : ConfigBase<ConfigCreditLine>
{

	/// <summary>
	/// Credit change reasons keyed by ID.
	/// </summary>
	private ConfigCredit() : base("ID")
	{

	}

}
