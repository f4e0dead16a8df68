/// <summary>
/// Rank list table keyed by "Name", which resolves a rank name from three filter strings.
/// </summary>
public class ConfigRanklist : ConfigBase<ConfigRanklistLine> {
    private ConfigRanklist() : base("Name")
    {
    }

    /// <summary>
    /// Requires f1 and f2 to match exactly. The row is then accepted if f3 matches, or if ismatch
    /// is true and the row's RankFliter3 is empty. Returns "" when no row qualifies.
    /// </summary>
    public string GetRankNameByFliter(string f1, string f2, string f3, bool ismatch)
    {
        for (int i = 0; i < this.m_dataArr.Length; i++)
        {
            if (f1 == this.m_dataArr[i].RankFliter1 && f2 == this.m_dataArr[i].RankFliter2)
            {
                if (ismatch && this.m_dataArr[i].RankFliter3 == "")
                {
                    return this.m_dataArr[i].Name;
                }
                if (f3 == this.m_dataArr[i].RankFliter3)
                {
                    return this.m_dataArr[i].Name;
                }
            }
        }
        return "";
    }
}
