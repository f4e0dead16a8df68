/*
 * Looks up survival stage rows by type, map and difficulty, and turns a 1-based round number into
 * a round ID. GetConfig fills a string-keyed cache over all rows on its first miss; GetRoundId
 * builds on it and returns -1 for anything it cannot resolve.
 */
using System;
using System.Collections.Generic;

public class ConfigSurvivalStage : ConfigBase<ConfigSurvivalStageLine>
{
    private ConfigSurvivalStage() : base("Id") { }

    private Dictionary<string, ConfigSurvivalStageLine> m_stageData = new Dictionary<string, ConfigSurvivalStageLine>();

    /// <summary>
    /// 根据类型、地图ID和难度等级得到生存模式的单条配置
    /// </summary>
    /// <param name="type">类型</param>
    /// <param name="mapId">地图ID</param>
    /// <param name="level">难度等级【1、2、3】</param>
    public ConfigSurvivalStageLine GetConfig(string type, int mapId, int level)
    {
        // Type "A", map 3 and level 2 give the key A_3_2, the same format used when the cache is
        // filled.
        var key = type + "_" + mapId + "_" + level;
        ConfigSurvivalStageLine value;
        // The cache is filled only while empty, so later misses skip rebuilding; rows need
        // distinct type, map and level, since Add throws on a repeated key.
        if (m_stageData.TryGetValue(key, out value) == false && m_stageData.Count == 0)
        {
            //缓存
            for (int i = 0, imax = m_dataArr.Length; i < imax; ++i)
            {
                var data = m_dataArr[i];
                var dataKey = data.Type + "_" + data.MapId + "_" + data.Level;

                m_stageData.Add(dataKey, data);
            }

            m_stageData.TryGetValue(key, out value);
        }

        return value;
    }

    /// <summary>
    /// 根据类型、地图ID和难度等级和回合数获取回合ID
    /// </summary>
    public int GetRoundId(string type, int mapId, int level, int round)
    {
        var config = GetConfig(type, mapId, level);

        if (config == null || config.RoundList == null || round <= 0
                || round > config.RoundList.Length)
        {
            return -1;
        }
        // Round 1 maps to RoundList[0].
        return config.RoundList[round - 1];
    }
}
