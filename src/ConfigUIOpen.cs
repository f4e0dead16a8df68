/*
 * Defines feature unlock rows by type and level, with lookups for what opens at a level and
 * whether a type is open.
 */
using System;

[Serializable]
public class ConfigUIOpenLine
{
    public int ID;
    public string Type;
    public int Level;
    public string Icon;
    public string Des;
}

public class ConfigUIOpen : ConfigBase<ConfigUIOpenLine>
{
    public ConfigUIOpen() : base("Type") { }

    /// <summary>
    /// 得到开启的解锁数据，null就是未开启
    /// 例 ：CheackOpen(1)
    /// </summary>
    public ConfigUIOpenLine CheackOpen(int level)
    {
        // Matches Level exactly, so only a row unlocking at this very level is returned.
        for (int i = 0; i < m_dataArr.Length; i++)
        {
            if (m_dataArr[i].Level == level)
            {
                return m_dataArr[i];
            }
        }
        return null;
    }

    public bool IsOpen(string type, int level)
    {
        // The first row with the type decides; a type absent from the table counts as open.
        for (int i = 0; i < m_dataArr.Length; i ++) {
            if (m_dataArr[i].Type == type) {
                if(m_dataArr[i].Level <= level)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        return true;
    }


}
