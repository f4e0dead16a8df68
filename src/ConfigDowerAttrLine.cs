using System;
using UnityEngine;

/// <summary>
/// 等级属性表
/// </summary>
[Serializable]
public class ConfigDowerAttrLine
{
    /// <summary>
    /// Id
    /// </summary>
    public int ID;

    /// <summary>
    /// 分组Id
    /// </summary>
    public int Group;

    /// <summary>
    /// 属性解锁条件最大值
    /// </summary>
    public string Condition;

    /// <summary>
    /// 属性图标
    /// </summary>
    public string Icon;

    /// <summary>
    /// 属性Key
    /// </summary>
    public string PropId;

    /// <summary>
    /// 属性值
    /// </summary>
    public float PropValue;

    /// <summary>
    /// 分组名称
    /// </summary>
    public string GroupName;

    /// <summary>
    /// 属性显示名称
    /// </summary>
    public string DispName;

    /// <summary>
    /// 属性显示值为属性值*该系数
    /// </summary>
    public float DispFactor;

    /// <summary>
    /// 属性显示是真还是百分比
    /// </summary>
    public bool IsPercent;
}
