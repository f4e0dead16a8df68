/*
 * Camera zoom settings for hero analysis; the table is read as a single row.
 */
using System;
//分析英雄的配置
[Serializable]
public class ConfigHeroAnaLine
{
    public int ID;

    public int ZoomMode;

    public float ZoomInTime;

    public float ZoomOutTime;

    public float ZoomFactor;
}

public class ConfigHeroAna : ConfigBase<ConfigHeroAnaLine>
{
    private ConfigHeroAna() : base("ID") { }


    /// <summary>
    /// Returns the first row, or null when the table is empty; no other row is read here.
    /// </summary>
    public ConfigHeroAnaLine GetConfigData()
    {
        if (m_dataArr.Length <= 0)
            return null;
        return m_dataArr[0];
    }
}
