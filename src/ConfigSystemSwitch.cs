using System;

/// <summary>
/// System switches keyed by Name.
/// </summary>
public class ConfigSystemSwitch : ConfigBase<ConfigSystemSwitchLine>
{
    private ConfigSystemSwitch() : base("Name")
    {
    }

    /// <summary>
    /// Sets the named switch; with add, a name the table lacks gets a new row.
    /// </summary>
    public void Set(string name, bool open, bool add)
    {
        ConfigSystemSwitchLine line = GetLine(name);
        if (line == null)
        {
            if (!add)
            {
                return;
            }
            line = new ConfigSystemSwitchLine();
            line.Name = name;
            int count = m_dataArr != null ? m_dataArr.Length : 0;
            ConfigSystemSwitchLine[] dataArr = new ConfigSystemSwitchLine[count + 1];
            if (count > 0)
            {
                Array.Copy(m_dataArr, dataArr, count);
            }
            dataArr[count] = line;
            m_dataArr = dataArr;
            ReBuildDic();
        }
        line.Open = open;
    }
}
