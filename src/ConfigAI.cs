/*
 * Declares row types and table classes for AI action, condition and skill data and for accessory
 * cost, quality and suit data, each table passing ConfigBase the name of its key column. Tables
 * given a key column can be looked up with GetLine after loading. The accessory quality and suit
 * tables pass an empty key, so ConfigBase builds no dictionary for them and their helpers scan
 * m_dataArr linearly instead. GetQuality and GetSuitProp turn a value or a part count into a tier
 * by walking thresholds in ascending order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 自动生成
/// </summary>
public class ConfigAIAction : ConfigBase<ConfigAIActionLine>
{
	/// <summary>
	/// Keyed on ID: Load rejects duplicate IDs, and GetLine must be given an int, because
	/// dictionary keys are the parsed, boxed column values.
	/// </summary>
	public ConfigAIAction() : base("ID")
	{
	}
}

[Serializable]
public class ConfigAICondLine
{
	public int ID;
	public string Type;
	/// <summary>
	/// Params and ActionList cells hold ';'-separated integers; an empty cell loads as an empty
	/// array rather than null.
	/// </summary>
	public int[] Params;
	public int[] ActionList;
}

/// <summary>
/// 自动生成
/// </summary>
public class ConfigAICond : ConfigBase<ConfigAICondLine>
{
	public ConfigAICond() : base("ID")
	{
	}
}

[Serializable]
public class ConfigAISkillLine
{
	public int ID;
	public int CD;
	public int[] ActionList;
	public string ActionLoop;
	public int TargetType;
	public int TargetParam;
	public int TargetNum;
	public int[] TargetRange;
	public int[] SkewingRange;
	public int EnemyInView;
	public int RandTarget;
	public string AlertType;
	public int AlertHeightType;
	public int ClientTime;
	public string Effect;
	/// <summary>
	/// A ';'-separated list of floats in the table cell.
	/// </summary>
	public float[] AlertParam;
	public int CullingMode;
	public int OverWall;
	/// <summary>
	/// Written in the cell as x#y#z; ';' is accepted as the separator when the text has no '#'.
	/// </summary>
	public Vector3 AlertEulerAngles;
	public int UseLaser;
}

/// <summary>
/// 自动生成
/// </summary>
public class ConfigAISkill : ConfigBase<ConfigAISkillLine>
{
	public ConfigAISkill() : base("ID")
	{
	}
}

/// <summary>
/// 自动生成
/// </summary>
[Serializable]
class ConfigAccessoryCostLine
{
	public int Quality;
	public int UnequipCoin;
	public int BuybackCoin;
}

/// <summary>
/// 自动生成
/// </summary>
class ConfigAccessoryCost: ConfigBase<ConfigAccessoryCostLine>
{
	/// <summary>
	/// Keyed on Quality rather than ID, so each quality value may appear on only one row.
	/// </summary>
	public ConfigAccessoryCost() : base("Quality")
	{
	}
}

[Serializable]
public class ConfigAccessoryQualityLine
{
	/// <summary>
	/// 配件附加属性品质序号
	/// </summary>
	public int ID;

	public int Accessory;

	public string Prop;


	public int AddType;

	/// <summary>
	/// Each element is a pair written as x#y, with elements separated by ';', e.g. "10#0;20#0".
	/// GetQuality reads only the x of each pair.
	/// </summary>
	public Vector2[] PropScopes;

    /// <summary>
    /// 获取品质序号[0, confg.PropScopes.Length]
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    public int GetQuality(int value)
    {
        // The sign is ignored on both sides of the comparison, so -15 and 15 give the same
        // quality.
        value = Mathf.Abs(value);
        int quility = 0;
        if (PropScopes !=null)
        {
            // Counts thresholds until the first one above the value. With x values 10, 20 and 30,
            // a value of 15 passes 10, stops at 20 and returns 1; 35 returns 3; 5 returns 0. The
            // thresholds must be ascending for this count to mean a tier.
            for (int i = 0; i < PropScopes.Length; i++)
            {
                if (value < Mathf.Abs(PropScopes[i].x))
                {
                    break;
                }
                quility++;
            }
        }
        return quility;
    }
}

/// <summary>
/// 自动生成
/// </summary>
public class ConfigAccessoryQuality : ConfigBase<ConfigAccessoryQualityLine>
{
	/// <summary>
	/// With no key column, GetLine throws on this table, so lookups go through GetAddProp.
	/// </summary>
	public ConfigAccessoryQuality() : base("")
	{
	}

    public ConfigAccessoryQualityLine GetAddProp(int code, string prop)
    {
        ConfigAccessoryQualityLine lineInfo = null;
        // Returns the first row whose Accessory and Prop both match. A non-positive code or an
        // empty prop returns null without scanning.
        if (m_dataArr != null && code > 0 && !string.IsNullOrEmpty(prop))
        {
            for (int i = 0; i < m_dataArr.Length; i++)
            {
                if (m_dataArr[i].Accessory == code && m_dataArr[i].Prop == prop)
                {
                    lineInfo = m_dataArr[i];
                    break;
                }
            }
        }
        return lineInfo;
    }

    /// <summary>
    /// 获得某个配件的附加属性在附加范围里面品质
    /// </summary>
    /// <param name="code"></param>
    /// <param name="prop"></param>
    /// <returns></returns>
    public int GetQuality(int code, string prop, int value)
    {
        ConfigAccessoryQualityLine cline = this.GetAddProp(code, prop);
        if(cline == null)
        {
            // A missing row yields 0, which cannot be told apart from the lowest quality.
            return 0;
        }

        return cline.GetQuality(value);
    }
}

/// <summary>
/// 自动生成
/// </summary>
[Serializable]
class ConfigAccessorySuitLine
{
	public int Suit;
	public int Parts;
	public string[] AddProps;
	public string Desc;
}

/// <summary>
/// 自动生成
/// </summary>
class ConfigAccessorySuit: ConfigBase<ConfigAccessorySuitLine>
{
	public ConfigAccessorySuit() : base("")
	{
	}

    public ConfigAccessorySuitLine[] GetSuitProps(int suitId)
    {
        // A non-positive suitId or no matching rows gives an empty array, never null.
        List<ConfigAccessorySuitLine> propList = new List<ConfigAccessorySuitLine>();
        if (m_dataArr != null && suitId > 0)
        {
            for (int i = 0; i < m_dataArr.Length; i++)
            {
                if (m_dataArr[i].Suit == suitId)
                {
                    propList.Add(m_dataArr[i]);
                }
            }
        }
        // Sorting by Parts ascending lets GetSuitProp stop at the first tier it cannot reach.
        // List.Sort is not stable, so rows with equal Parts may come back in either order.
        propList.Sort(SortArmorLinePartNum);
        return propList.ToArray();
    }

    /// <summary>
    /// 获取套装当前器官数量之下的属性
    /// </summary>
    /// <param name="suitId"></param>
    /// <param name="organTotal"></param>
    /// <returns></returns>
    public ConfigAccessorySuitLine GetSuitProp(int suitId, int organTotal = 0)
    {
        ConfigAccessorySuitLine suitProp = null;
        ConfigAccessorySuitLine[] suitProps = this.GetSuitProps(suitId);
        // Keeps the last tier whose Parts does not exceed organTotal. With tiers at 2, 4 and 6
        // parts, 5 organs returns the 4-part row and 1 organ returns null; the default organTotal
        // of 0 always returns null.
        if (organTotal > 0 && suitProps != null && suitProps.Length > 0)
        {
            for (int i = 0; i < suitProps.Length; i++)
            {
                if (suitProps[i].Parts > organTotal)
                {
                    break;
                }
                suitProp = suitProps[i];
            }
        }
        return suitProp;
    }
    /// <summary>
    /// 装甲数量小的在上面
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    /// <returns></returns>
    private static int SortArmorLinePartNum(ConfigAccessorySuitLine a, ConfigAccessorySuitLine b)
    {
        // Negative when a needs fewer parts, which puts smaller tiers first.
        return a.Parts - b.Parts;
    }
}
