/*
 * Reads the achievement sheet (rows keyed by ID) and builds the achievement panel's tabs and lists
 * from it. GetTitle gives the top-level tabs, GetSubTitle gives the sub-tabs under a chosen
 * ModuleTag, and GetDataByType lists the rows for a chosen pair of tags. Rows can link to an
 * earlier row through PreAchieve, which makes chains. GetSilverAchieve and IsPreAchieve walk a
 * chain backwards, and GetNextAchieve steps forwards. Every method scans m_dataArr in sheet order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ConfigAchievement : ConfigBase<ConfigAchievementLine>
{
    private ConfigAchievement()
        : base("ID")
    {
    }

    /// <summary>
    /// Keeps the first row seen for each distinct ModuleTag and puts a synthetic "All" row in
    /// front. For example, rows tagged 1, 1, 2 give [All, first row of 1, row of 2].
    /// </summary>
    public ConfigAchievementLine[] GetTitle()
    {
        List<int> tags = new System.Collections.Generic.List<int>();
        List<ConfigAchievementLine> titles = new System.Collections.Generic.List<ConfigAchievementLine>();
        for (int i = 0; i < this.m_dataArr.Length; i++)
        {
            if (!tags.Contains(this.m_dataArr[i].ModuleTag))
            {
                tags.Add(this.m_dataArr[i].ModuleTag);
                titles.Add(this.m_dataArr[i]);
            }
        }
        // The "All" row uses ModuleTag 0. GetDataByType treats 0 as "match every module".
        ConfigAchievementLine configAchievementLine = new ConfigAchievementLine();
        configAchievementLine.ModuleTag = 0;
        configAchievementLine.ModuleTagName = "All";
        titles.Insert(0, configAchievementLine);
        return titles.ToArray();
    }

    /// <summary>
    /// Keeps the first row of each distinct SmallTeamTag within one ModuleTag, in sheet order.
    /// Returns an empty array when nothing matches.
    /// </summary>
    public ConfigAchievementLine[] GetSubTitle(int ModuleTag)
    {
        List<int> tags = new System.Collections.Generic.List<int>();
        List<ConfigAchievementLine> subTitles = new System.Collections.Generic.List<ConfigAchievementLine>();
        for (int i = 0; i < this.m_dataArr.Length; i++)
        {
            if (!tags.Contains(this.m_dataArr[i].SmallTeamTag) && this.m_dataArr[i].ModuleTag == ModuleTag)
            {
                tags.Add(this.m_dataArr[i].SmallTeamTag);
                subTitles.Add(this.m_dataArr[i]);
            }
        }
        return subTitles.ToArray();
    }

    public List<ConfigAchievementLine> GetDataByType(int ModuleTag, int SmallTeamTag)
    {
        List<ConfigAchievementLine> list = new System.Collections.Generic.List<ConfigAchievementLine>();
        for (int i = 0; i < this.m_dataArr.Length; i++)
        {
            // && binds tighter than ||, so ModuleTag 0 matches every row whatever its
            // SmallTeamTag. In all cases, only chain heads (PreAchieve 0) that have no
            // TeamAchieveType are listed.
            if ((this.m_dataArr[i].ModuleTag == ModuleTag && this.m_dataArr[i].SmallTeamTag == SmallTeamTag || ModuleTag == 0) && this.m_dataArr[i].PreAchieve == 0 && string.IsNullOrEmpty(this.m_dataArr[i].TeamAchieveType))
            {
                list.Add(this.m_dataArr[i]);
            }
        }
        return list;
    }

    /// <summary>
    /// Finds the first row of a tag pair that has a TeamAchieveType. GetDataByType leaves these
    /// rows out, so they are reached only through this method. Returns null when none match.
    /// </summary>
    public ConfigAchievementLine GetStageAchieve(int ModuleTag, int TeamTag)
    {
        for (int i = 0; i < this.m_dataArr.Length; i++)
        {
            if (this.m_dataArr[i].ModuleTag == ModuleTag && this.m_dataArr[i].TeamTag == TeamTag && !string.IsNullOrEmpty(this.m_dataArr[i].TeamAchieveType))
            {
                return this.m_dataArr[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Search for the silver ratchievement
    /// </summary>
    /// <param name="id">检查当前ID的前置成就，如果没有，那么当前的成就就是实际显示的成就，如果有，查询前置成就【递归】</param>
    /// <returns></returns>
    public ConfigAchievementLine GetSilverAchieve(int id)
    {
        ConfigAchievementLine configAchievementLine = this.GetLine(id);
        if (configAchievementLine == null)
        {
            Logger.Error(string.Format("不存在成就{0}", id), null);
            return configAchievementLine;
        }
        // Follows PreAchieve back to the chain head. For example, 3→2→1 (PreAchieve 0) returns row
        // 1.
        if (configAchievementLine.PreAchieve != 0)
        {
            return this.GetSilverAchieve(configAchievementLine.PreAchieve);
        }
        return configAchievementLine;
    }

    //递归判断是否拥有前置成就
    public bool IsPreAchieve(int id, int preId)
    {
        // Returns true only when preId is a strict predecessor somewhere up id's chain. With
        // 3→2→1, (3,1) is true and (3,3) is false.
        ConfigAchievementLine configAchievementLine = this.GetLine(id);
        if (configAchievementLine.PreAchieve != 0)
        {
            if (configAchievementLine.PreAchieve == preId)
            {
                return true;
            }
            return this.IsPreAchieve(configAchievementLine.PreAchieve, preId);
        }
        return false;
    }

    /// <summary>
    /// Returns the first row, in sheet order, whose PreAchieve is id, so only one successor is
    /// found. Returns null at the end of a chain.
    /// </summary>
    public ConfigAchievementLine GetNextAchieve(int id)
    {
        for (int i = 0; i < this.m_dataArr.Length; i++)
        {
            if (this.m_dataArr[i].PreAchieve == id)
            {
                return this.m_dataArr[i];
            }
        }
        return null;
    }
}
