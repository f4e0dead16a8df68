/*
 * Declares province and city rows, and a table keyed by "ID" that lists provinces and the cities
 * in one province.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class ConfigRegionLine
{
    public string ID;
    public string Province;
    public string City;
}

public class ConfigRegion : ConfigBase<ConfigRegionLine> {
    private ConfigRegion() : base("ID")
    {
    }

    /// <summary>
    /// Returns cities in array order; a city repeated across rows appears repeatedly.
    /// </summary>
    public string[] GetCitys(string province)
    {
        List<string> list = new List<string>();
        for (int i = 0; i < this.m_dataArr.Length; i++)
        {
            if (this.m_dataArr[i].Province == province)
            {
                list.Add(this.m_dataArr[i].City);
            }
        }
        return list.ToArray();
    }

    /// <summary>
    /// Keeps each distinct Province once, in order of first appearance. Because List.Contains scans
    /// the list, the cost grows with the square of the row count.
    /// </summary>
    public string[] GetProvince()
    {
        List<string> list = new List<string>();
        for (int i = 0; i < this.m_dataArr.Length; i++)
        {
            if (!list.Contains(this.m_dataArr[i].Province))
            {
                list.Add(this.m_dataArr[i].Province);
            }
        }
        return list.ToArray();
    }
}
