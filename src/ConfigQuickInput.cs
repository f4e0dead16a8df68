/*
 * Declares quick input entries (text, icon and duration) grouped by PanelType, and a table keyed
 * by "ID" that lists the entries for one panel.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class ConfigQuickInputLine
{
    public int ID;
    public int PanelType;
    public string Text;
    public string Icon;
    public float Duration;
}

public class ConfigQuickInput : ConfigBase<ConfigQuickInputLine> {
    private ConfigQuickInput() : base("ID")
    {
    }

    /// <summary>
    /// Returns a new list of matching rows in array order, which is empty for a panel type that no
    /// row uses.
    /// </summary>
    public List<ConfigQuickInputLine> GetQuickInputList(int panelType)
    {
        List<ConfigQuickInputLine> list = new List<ConfigQuickInputLine>();
        int i = 0;
        int count = this.m_dataArr.Length;
        while (i < count)
        {
            if (this.m_dataArr[i].PanelType == panelType)
            {
                list.Add(this.m_dataArr[i]);
            }
            i++;
        }
        return list;
    }
}
