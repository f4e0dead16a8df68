/*
 * Event table keyed by Id, with a lookup that gathers event rows by ThemeType.
 */
using System.Collections.Generic;
/// <summary>
/// 活动
/// </summary>
public class ConfigEvent : ConfigBase<ConfigEventLine> {

	private ConfigEvent() : base("Id") {}
    /// <summary>
    /// 根据主题类型获取活动
    /// </summary>
    public List<ConfigEventLine> GetLineByThemeType(string themeType)
    {
        // Builds a new list on each call holding every row whose ThemeType equals themeType, in
        // table order, or an empty list when none match.
        List<ConfigEventLine> lines = new List<ConfigEventLine>();
        for (int i = 0; i < m_dataArr.Length; i++)
        {
            if (m_dataArr[i].ThemeType == themeType)
            {
                lines.Add(m_dataArr[i]);
            }
        }
        return lines;
    }
}
