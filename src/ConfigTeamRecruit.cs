/*
 * Defines team recruit message rows; getRecruitLines returns those with ID 1 to 4, built on the
 * first call and cached.
 */
using System;
using System.Collections.Generic;
//战队招募配置表
[Serializable]
public class ConfigTeamRecruitLine
{
	public int ID;
	public string words;
}

public class ConfigTeamRecruit : ConfigBase<ConfigTeamRecruitLine>
{
    private ConfigTeamRecruit() : base("ID") { }

    List<ConfigTeamRecruitLine> msgList;

    public List<ConfigTeamRecruitLine> getRecruitLines()
    {
        // Later calls return the same list instance, so edits to it persist.
        if(null != msgList)
        {
            return msgList;
        }
        msgList = new List<ConfigTeamRecruitLine>();
        for (int i = 0; i < m_dataArr.Length; i ++)
        {
            if( m_dataArr[i].ID >= 1 && m_dataArr[i].ID <= 4)
            msgList.Add(m_dataArr[i]);
        }
        return msgList;
    }
}
