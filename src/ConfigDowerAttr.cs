/*
 * Lookups over the 功勋属性 rows, keyed by ID, that group rows by Group and read a number format out
 * of each DispName. Every scan walks m_dataArr in stored order, so the first match is the earliest
 * row. GetFormat builds its dictionary on the first call and reuses it afterwards.
 */
using System.Text.RegularExpressions;
using System.Collections.Generic;

/// <summary>
/// 功勋属性
/// </summary>
public class ConfigDowerAttr : ConfigBase<ConfigDowerAttrLine> {
	private ConfigDowerAttr() : base("ID") { }

	/// <summary>
	/// Returns the IDs of all rows in the group, in table order, or an empty list when none match.
	/// </summary>
	public List<int> GetLinesByRankGroup(int group)
	{
		List<int> lines = new List<int>();
		for (int i = 0; i < m_dataArr.Length; i++)
		{
			if( m_dataArr[i].Group == group)
			{
				lines.Add(m_dataArr[i].ID);
			}
		}
		return lines;
	}

	/// <summary>
	/// Returns the GroupName of the first row in the group, or null when there is none.
	/// </summary>
	public string GetGroupName(int group)
	{
		for (int i = 0; i < m_dataArr.Length; i++)
		{
			if( m_dataArr[i].Group == group)
			{
				return m_dataArr[i].GroupName;
			}
		}
		return null;
	}

    Dictionary<string, string> m_dowerAttrFormatDic;
    public string GetFormat(string propName)
    {
        if (m_dowerAttrFormatDic == null)
        {
            // Captures the text between "{0:" and the next "}", e.g. DispName "+{0:F1}%" gives
            // "F1". Only the first row seen for each PropId counts, and a row without a match maps
            // to an empty string.
            Regex reg = new Regex("{0:(.*?)}");
            m_dowerAttrFormatDic = new Dictionary<string, string>();
            for (int i = 0; i < m_dataArr.Length; i++)
            {
                ConfigDowerAttrLine line = m_dataArr[i];
                if (!m_dowerAttrFormatDic.ContainsKey(line.PropId))
                {
                    Match match = reg.Match(line.DispName);
                    if (match.Success)
                    {
                        m_dowerAttrFormatDic.Add(line.PropId, match.Groups[1].Value);
                    }
                    else
                    {
                        m_dowerAttrFormatDic.Add(line.PropId, "");
                    }
                }
            }
            
        }
        return ExtendFuncHelper.GetValue(m_dowerAttrFormatDic, propName, "");
    }
}
