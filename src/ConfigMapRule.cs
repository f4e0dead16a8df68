/*
 * Looks up map rules by map id plus game rule. The lookup dictionary is built from m_dataArr the
 * first time a lookup misses while the dictionary is still empty.
 */
using System.Collections.Generic;

public class ConfigMapRule : ConfigBase<ConfigMapRuleLine> {
    /// <summary>
    /// Holds one entry per mode string in each row's CanUsingMode, keyed by MapId followed by that
    /// mode.
    /// </summary>
    private Dictionary<string, ConfigMapRuleLine> m_data = new Dictionary<string, ConfigMapRuleLine>();

    private ConfigMapRule() : base("Id")
    {
    }

    public ConfigMapRuleLine GetRule(int mapId, string gameRule)
    {
        ConfigMapRuleLine value = null;
        // Forms the key from the decimal map id followed directly by the rule, so mapId 3 with
        // "TDM" gives "3TDM".
        string key = mapId + gameRule;
        // Builds the cache only while it is empty; once it is filled, a miss returns null without
        // rebuilding.
        if (!this.m_data.TryGetValue(key, out value) && this.m_data.Count == 0)
        {
            for (int i = 0; i < this.m_dataArr.Length; i++)
            {
                string[] tags = this.m_dataArr[i].CanUsingMode;
                if (tags != null && tags.Length != 0)
                {
                    string item = "";
                    for (int j = 0; j < tags.Length; j++)
                    {
                        item = this.m_dataArr[i].MapId + this.m_dataArr[i].CanUsingMode[j];
                        // Dictionary.Add throws if two rows produce the same key.
                        this.m_data.Add(item, this.m_dataArr[i]);
                    }
                }
            }
            this.m_data.TryGetValue(key, out value);
        }
        return value;
    }
}
