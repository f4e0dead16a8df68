/*
 * Maps scores to rank title rows and groups the rows by their range value. Score lookups walk
 * m_dataArr in table order, so they depend on rows sorted by rising ScoreLower. The grouping
 * helpers collect range values, names and the first or lowest row per range, and two of them cache
 * their lists after the first call.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;

[System.Serializable]
public class TDScoreTitle
{
    public int ID;
    public int range;
    public string Name;
    public int ScoreLower;
    public int Star;
    public int MaxStar;
    public int Level;
    public int ScoreReset;
    public string Reward;
    public string IconKey;
    public string IconKeyRaise; //等级提升时播放的图片
    public string RankRoomBG;  // 段位匹配的背景
    public string BattleRecordBg;  //战绩展示的背景         
    public string BatteRoomBg;     //1v1房间背景
    public string BatteRoom8v8Bg;    //8v8房间背景
    public string BatteSettleBg;     //结算界面背景
    public string IconNum;  //数码段位，右下角小图标
    public string SeasonReward;
}

class ConfigScoreTitle : ConfigBase<TDScoreTitle>
{
    public ConfigScoreTitle() : base("ID") { }

    /// <summary>
    /// Returns the last row whose ScoreLower the score has reached: with ScoreLower 0, 100, 200, a
    /// score of 150 stops at the third row and returns the second; a score below the first
    /// threshold returns null, and one past every threshold falls through to the last row.
    /// </summary>
    public TDScoreTitle GetTitle(int score)
    {
        TDScoreTitle title = null;
        for (int i = 0; i < m_dataArr.Length; i ++) {
            if (score < m_dataArr[i].ScoreLower) {

                return title;
            }
            title = m_dataArr[i];

        }
        return m_dataArr[m_dataArr.Length - 1];
    }

    /// <summary>
    /// These score wrappers all return GetTitle's result; GetScoreTitleById instead looks up the
    /// row key through GetLine.
    /// </summary>
    public TDScoreTitle GetTitleByScore(int score)
    {
        return GetTitle(score);
    }

    internal TDScoreTitle 졶(int score) { return GetTitle(score); }

    public TDScoreTitle GetTDScoreTitle(int score) { return GetTitle(score); }

    public TDScoreTitle GetScoreTitleById(int id) { return GetLine(id); }

    public TDScoreTitle GetLineByValue(int score) { return GetTitle(score); }

    public TDScoreTitle getScoreTitleInfo(int score) { return GetTitle(score); }

    /// <summary>
    /// Lists each distinct range value once, in order of first appearance.
    /// </summary>
    public List<int> GetPrefixTitle()
    {
        List<int> list = new List<int>();
        for (int i = 0; i < m_dataArr.Length; i ++) {
            if (!list.Contains(m_dataArr[i].range)) {
                list.Add(m_dataArr[i].range);
            }
        }
        return list;
    }

    public string GetRangeName(int value)
    {
        string name = "";
        // Strips every digit 0-9 from the first matching row's Name, so a name like Gold3 becomes
        // Gold.
        Regex r = new Regex("[0-9]");
        for (int i = 0; i < m_dataArr.Length; i++)
        {
            if (m_dataArr[i].range == value)
            {
                name = m_dataArr[i].Name;
                return r.Replace(name, string.Empty);
            }
        }
        return "";
    }

    List<TDScoreTitle> _prefixTitleList;

    /// <summary>
    /// Built once, then cached: keeps a row whenever its range differs from the last kept one, so
    /// ranges 1, 1, 2, 2, 3 keep rows 0, 2 and 4; leading rows with range 0 are skipped because
    /// index starts at 0.
    /// </summary>
    public List<TDScoreTitle> GetPrefixTitleInfo()
    {
        if (_prefixTitleList == null) {
            _prefixTitleList = new List<TDScoreTitle>();
            int index = 0;
            for (int i = 0; i < m_dataArr.Length; i++) {
                if (index == m_dataArr[i].range) {
                    continue;
                }
                _prefixTitleList.Add(m_dataArr[i]);
                index = m_dataArr[i].range;
            }
        }
        return _prefixTitleList;
    }

    public TDScoreTitle GetTitleByIndex(int index)
    {
        // An index at or past the end yields null.
        if (index >= m_dataArr.Length)
        {
            return null;
        }
        return m_dataArr[index];
    }

    List<TDScoreTitle> minScoreLower = null;
    /// <summary>
    /// Cached after the first call: per range, keeps the row with the lowest ScoreLower (the
    /// earlier row on ties, since the test is strict), then sorts the picks by rising range.
    /// </summary>
    public List<TDScoreTitle> GetMinScoreLower()
    {
        if (minScoreLower != null) {
            return minScoreLower;
        }
        Dictionary<int, TDScoreTitle> dict = new Dictionary<int, TDScoreTitle>();
        for (int i = 0; i < m_dataArr.Length; i ++) {
            int range = m_dataArr[i].range;
            if (!dict.ContainsKey(range))
            {
                dict.Add(range, m_dataArr[i]);
            } else if (m_dataArr[i].ScoreLower < dict[range].ScoreLower) {
                dict[range] = m_dataArr[i];
            }
        }
        minScoreLower = new List<TDScoreTitle>(dict.Values);
        minScoreLower.Sort(delegate(TDScoreTitle a, TDScoreTitle b) {
            return a.range - b.range;
        });
        return minScoreLower;
    }

}
