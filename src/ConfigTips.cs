/*
 * Picks a random loading tip for the player's level and the selected stage. GetRandomTips filters
 * every ConfigTips row by its inclusive Level range, then by Type, and returns one match chosen
 * uniformly, or null when none fit.
 */
using System;
using System.Collections.Generic;

public class ConfigTips : ConfigBase<ConfigTipsLine>
{
    public ConfigTips() : base("ID") { }

    private static bool m_firstBattle = true;
    /// <summary>
    /// 随机下一条Tips
    /// </summary>
    public static ConfigTipsLine GetRandomTips()
    {
        ConfigTipsLine ret = null;
        List<ConfigTipsLine> cfgList = new List<ConfigTipsLine>();

        int level = 0;
        RoleData roleData = PlayerSystem.roleData;
        string stageName = GameLogic.GameWorld.SelectedStageName();
        // Only the first call that sees a stage name swaps it for FirstBattle; the static flag
        // then stays false for the rest of the process.
        if (!stageName.IsNullOrEmpty() && m_firstBattle)
        {
            m_firstBattle = false;
            stageName = "FirstBattle";
        }
        if (roleData != null)
        {
            level = roleData.level;
        }
        // 先遍历一次 筛选出等级符合的配置
        var configTipsArr = ConfigManager.GetConfig<ConfigTips>().m_dataArr;
        foreach (var item in configTipsArr)
        {
            if (level >= item.Level[0] && level <= item.Level[1])
            {
                // With no stage selected only Type "0" rows qualify; otherwise Type must equal the
                // stage name.
                if(stageName.IsNullOrEmpty() && item.Type == "0")
                {
                    cfgList.Add(item);
                }
                else if(stageName == item.Type)
                {
                    cfgList.Add(item);
                }
            }
        }
        if (cfgList.Count == 0)
        {
            return null;
        }
        int randomIndex = UnityEngine.Random.Range(0, cfgList.Count);
        ret = cfgList[randomIndex];

        return ret;
    }
}
