/*
 * Rows for the home-page hot-spot images that jump to pages, with a query that keeps only the rows
 * visible at the current time.
 */
using System;
using System.Collections.Generic;
/// <summary>
/// 点击主页热点图跳转
/// </summary>
[Serializable]
public class ConfigEventHotLine {
    public int Id;
    public string Name;
    public string AdvertPic;
    public string GoPage;
    public string GoPageImg;
    public int[] GoPagePos;
    public string VisibleStart;
    public string VisibleEnd;

}
//主页热点图跳转
public class ConfigEventHot : ConfigBase<ConfigEventHotLine> {

	private ConfigEventHot() : base("Id") {}
    /// <summary>
    ///  获取热点活动
    /// </summary>
    public List<ConfigEventHotLine> GetLineList()
    {
        
        // VisibleStart and VisibleEnd hold timestamps as text and are compared with TimeUtil's
        // current timestamp. A row with an empty VisibleStart is always kept, and any other row is
        // kept only when start <= now <= end, with both ends inclusive.
        int now = TimeUtil.GetNowTimeStamp();
        List<ConfigEventHotLine> lines = new List<ConfigEventHotLine>();
        for (int i = 0; i < m_dataArr.Length; i++)
        {
            ConfigEventHotLine cehl = m_dataArr[i];
            if (string.IsNullOrEmpty(cehl.VisibleStart))
            {
                lines.Add(cehl);
            }
            else
            {
                // When VisibleStart is set, VisibleEnd must also hold numeric text, because
                // uint.Parse throws on null or non-numeric input.
                if (now >= uint.Parse(cehl.VisibleStart) && now <= uint.Parse(cehl.VisibleEnd))
                {
                    lines.Add(cehl);
                }
            }
        }
       
        return lines;
    }
}
