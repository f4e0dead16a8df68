/*
 * Defines business-card field settings keyed by the string Key column, not by ID. It exposes one
 * property per known field, and each property fetches its row by a fixed key string.
 */
using System;
using UnityEngine;

/// <summary>
/// 配置文件名片设置
/// </summary>
[Serializable]
public class ConfigCardInfoLine
{
    /// <summary>
    /// Id
    /// </summary>
    public int ID;

    /// <summary>
    /// 关键字
    /// </summary>
    public string Key;

    /// <summary>
    /// 显示类型名
    /// </summary>
    public string Name;

    /// <summary>
    /// 可选项
    /// </summary>
    public int Count;

    /// <summary>
    /// 最初设置
    /// </summary>
    public string[] Default;

    /// <summary>
    /// 自选项
    /// </summary>
    public string[] Options;

    /// <summary>
    /// 字数限制
    /// </summary>
    public int LimitLength;
}

public class ConfigCardInfo : ConfigBase<ConfigCardInfoLine>
{
	private ConfigCardInfo() : base("Key")
	{
	}
	
	/// <summary>
	/// Each property's literal must match a Key value in the sheet exactly. Renaming a key there
	/// means changing the string here too.
	/// </summary>
	public ConfigCardInfoLine tag
	{
		get
		{
			return this.GetLine("tag");
		}
	}

	public ConfigCardInfoLine need_mate
	{
		get
		{
			return this.GetLine("need_mate");
		}
	}

	public ConfigCardInfoLine hero_of_expertise
	{
		get
		{
			return this.GetLine("hero_of_expertise");
		}
	}

	public ConfigCardInfoLine online_day
	{
		get
		{
			return this.GetLine("online_day");
		}
	}

	public ConfigCardInfoLine online_time
	{
		get
		{
			return this.GetLine("online_time");
		}
	}

	public ConfigCardInfoLine signature
	{
		get
		{
			return this.GetLine("signature");
		}
	}
}
