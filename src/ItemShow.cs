/*
 * Holds shared client helpers: fixed item grade colors, ItemTime for turning a duration into text,
 * a handler that shows a bought mall item as a reward popup, and a lazily created generic
 * Singleton<T> base. Purple and Orange are built from 0–255 channel values divided by 255, which
 * gives Unity's 0–1 range.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 物品等級顏色
/// </summary>
public static class ItemColor
{
    /// <summary>
    /// 白色
    /// </summary>
    public static Color White = Color.white;
    /// <summary>
    /// 綠色
    /// </summary>
    public static Color Green = Color.green;
    /// <summary>
    /// 藍色
    /// </summary>
    public static Color Blue = Color.blue;
    /// <summary>
    /// 紫色
    /// </summary>
    public static Color Purple = new Color(255 / 255.0f, 0 / 255.0f, 255 / 255.0f);
    /// <summary>
    /// 橘色
    /// </summary>
    public static Color Orange = new Color(255 / 255.0f, 153 / 255.0f, 0 / 255.0f);
}

/// <summary>
/// 物品存在时间类
/// </summary>
public class ItemTime
{
    /// <summary>
    /// 天
    /// </summary>
    public int day;
    /// <summary>
    /// 小时
    /// </summary>
    public int hour;
    /// <summary>
    /// 分钟
    /// </summary>
    public int min;

    /// <summary>
    /// 获取字符串
    /// </summary>
    /// <param name="withKuoHao">是否带有括号</param>
    /// <returns></returns>
    public string ToString(bool withKuoHao = true)
    {
        // Zero in every field gives "Permanent". Otherwise only the largest nonzero unit is shown,
        // so day 0, hour 5, min 30 gives "(5 hr)", or "5 hr" without brackets.
        string str = "";
        if (this.day + this.hour + this.min == 0)
        {
            str += "Permanent";
        }
        if (this.day > 0)
        {
            str += string.Format("{0} days", this.day);
        }
        else if (this.hour > 0)
        {
            str += string.Format("{0} hr", this.hour);
        }
        else if (this.min > 0)
        {
            str += string.Format("{0} points", this.min);
        }
        if (!withKuoHao)
        {
            return str;
        }
        str = string.Format("({0})", str);
        return str;
    }

    /// <summary>
    /// Builds one ItemInfo from the count and from the item id of the bought mall line. It shows no
    /// popup for item 5208 or 5209 while PanelLabaInput is open.
    /// </summary>
    static void Toc_player_buy_mall_item(toc_player_buy_mall_item data)
    {
        var item = new ItemInfo()
        {
            cnt = data.cnt,
            ID = ConfigManager.GetConfig<ConfigMall>().GetLine(data.mall_id).ItemId
        };

        var items = new ItemInfo[] { item };
        if (items.Length == 1)
        {
            if (items[0].ID == 5208 || items[0].ID == 5209)
            {
                if (UIManager.GetPanel<PanelLabaInput>() != null && UIManager.GetPanel<PanelLabaInput>().IsOpen())
                {
                    return;
                }
            }
        }
        PanelRewardItemTipsWithEffect.DoShow(items, false, LayerType.POP);
    }
}

public class Singleton<T> where T : new()
{
    public static List<IResetData> singtonList = new List<IResetData>();
    private static readonly object _lock = new object();
    private static T instance;

    protected Singleton()
    {
        System.Diagnostics.Debug.Assert((object)Singleton<T>.instance == null);
    }

    public static bool Exists
    {
        get
        {
            return (object)Singleton<T>.instance != null;
        }
    }

    /// <summary>
    /// This uses double-checked locking. The unlocked check serves the usual case, and the check
    /// under the lock stops two threads from both creating the instance. Reference types are built
    /// through their parameterless constructor, and other types keep default(T). An instance that
    /// implements IResetData is added to singtonList, which is a separate static list for each T.
    /// </summary>
    public static T Instance
    {
        get
        {
            if ((object)Singleton<T>.instance != null)
                return Singleton<T>.instance;
            lock (Singleton<T>._lock)
            {
                if ((object)Singleton<T>.instance != null)
                    return Singleton<T>.instance;
                Singleton<T>.instance = default(T) == null ? Activator.CreateInstance<T>() : default(T);
                if (Singleton<T>.instance is IResetData)
                {
                    Singleton<T>.singtonList.Add(Singleton<T>.instance as IResetData);
                }
            }
            return Singleton<T>.instance;
        }
    }
}
