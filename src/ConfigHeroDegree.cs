/*
 * Hero rank rows, each linking a HeroId to a rank and its DegreeLower threshold. Both lookups scan
 * the table in order, so each hero's rows must sit together, sorted by rising threshold and ending
 * with a row whose DegreeLower is 0. GetHeroMaxLv reads the first row of the whole table, so the
 * table needs at least one row.
 */
using System;
using UnityEngine;

/// <summary>
/// 英雄段位
/// </summary>
[Serializable]
public class ConfigHeroDegreeLine
{
    /// <summary>
    /// 段位ID
    /// </summary>
    public int ID;
    /// <summary>
    /// 英雄ID
    /// </summary>
    public int HeroId;
    /// <summary>
    /// 英雄等级
    /// </summary>
    public int Level;
    /// <summary>
    /// 达到目标英雄等级
    /// </summary>
    public int DegreeLower;
    /// <summary>
    /// 段位图标
    /// </summary>
    public string IconKey;
    /// <summary>
    /// 段位名字
    /// </summary>
    public string Name;
    /// <summary>
    /// 英雄名字
    /// </summary>
    public string HeroName;
}
class ConfigHeroDegree : ConfigBase<ConfigHeroDegreeLine>
{
    public ConfigHeroDegree() : base("ID") { }
    /// <summary>
    /// 根据英雄ID来获取下一个段位
    /// </summary>
    /// <param name="heroId"></param>
    public ConfigHeroDegreeLine GetCfgHeroDegreeById(int heroId, int heroLevel)
    {
        ConfigHeroDegreeLine outCfg = null;
        for (int i = 0; i < m_dataArr.Length; i++)
        {
            if (m_dataArr[i].HeroId == heroId)
            {
                // While heroLevel is below the first table row's DegreeLower, the first row found
                // for this hero is returned at once.
                if(heroLevel < GetHeroMaxLv())
                {
                    return m_dataArr[i];
                }
                if(heroLevel < m_dataArr[i].DegreeLower)
                {
                    // Returns the row before the first threshold the level has not reached, e.g.
                    // thresholds 10, 20, 0 at level 15 give the 10 row.
                    outCfg = m_dataArr[i-1];
                    return outCfg;
                }
                // A DegreeLower of 0 marks the top rank, so any level past the earlier thresholds
                // lands here, e.g. level 25 gives the 0 row.
                if(m_dataArr[i].DegreeLower == 0) //最高段的下一个数值是0
                {
                    return m_dataArr[i];
                }
                    
            }
        }

        return null;
    }

    public ConfigHeroDegreeLine GetCfgHeroDegreeByIdTest(int heroId, int heroLevel)
    {
        ConfigHeroDegreeLine outCfg = null;
        for (int i = 0; i < m_dataArr.Length; i++)
        {
            if (m_dataArr[i].HeroId == heroId)
            {
                if (heroLevel < GetHeroMaxLv())
                {
                    return m_dataArr[i];
                }
                if (heroLevel < m_dataArr[i].DegreeLower)
                {
                    // Unlike GetCfgHeroDegreeById, this returns the row whose threshold is not yet
                    // reached, so level 15 with thresholds 10, 20, 0 gives the 20 row.
                    outCfg = m_dataArr[i];
                    return outCfg;
                }
                if (m_dataArr[i].DegreeLower == 0) //最高段的下一个数值是0
                {
                    return m_dataArr[i];
                }

            }
        }

        return null;
    }

    public int GetHeroMaxLv()
    {
        // Returns the first table row's threshold, which both lookups compare against. On an empty
        // table, indexing row 0 throws.
        return m_dataArr[0].DegreeLower;
    }
}
