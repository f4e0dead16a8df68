/*
 * Mission table keyed by "ID", with a filter that returns the rows of one Type.
 */
using System.Collections.Generic;

public class ConfigMission : ConfigBase<ConfigMissionLine> {
    private ConfigMission() : base("ID")
    {
    }

    /// <summary>
    /// Returns a new list in array order, which is empty when no row has the given type.
    /// </summary>
    public List<ConfigMissionLine> GetListByType(int type)
    {
        List<ConfigMissionLine> list = new List<ConfigMissionLine>();
        for (int i = 0; i < this.m_dataArr.Length; i++)
        {
            if (this.m_dataArr[i].Type == type)
            {
                list.Add(this.m_dataArr[i]);
            }
        }
        return list;
    }
}
