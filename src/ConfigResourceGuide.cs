/*
 * Declares resource guide rows and a table keyed by "ID" that groups them by Tag.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class ConfigResourceGuideLine
{
    public string ID;
    public string Tag;
    public string Title;
    public string Des;
    public string Icon;
    public string Link;
}

public class ConfigResourceGuide : ConfigBase<ConfigResourceGuideLine> {
    private ConfigResourceGuide() : base("ID")
    {
    }

    /// <summary>
    /// Returns a new list of the rows whose Tag exactly equals type, in array order, or an empty
    /// list if none match.
    /// </summary>
    public List<ConfigResourceGuideLine> GetArrByType(string type)
    {
        List<ConfigResourceGuideLine> list = new List<ConfigResourceGuideLine>();
        for (int i = 0; i < this.m_dataArr.Length; i++)
        {
            if (this.m_dataArr[i].Tag == type)
            {
                list.Add(this.m_dataArr[i]);
            }
        }
        return list;
    }
}
