/*
 * Season reward panel driven by the player's rank score. OnShow reads the current season, current
 * honor and season-best honor, and finds the matching score titles. It fills the season countdown,
 * the title icon with stars, a progress bar toward the next title, the season-best reward items,
 * and a list of every title's rewards. Once a season is loaded, Update keeps the countdown text
 * current. Reward cells render with ItemReward and list rows with ItemRankReward.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class PanelScoreReward : BasePanel
{
    //Season
    Text m_seasonLeftTime;
    Text m_nowScore;
    //Score
    Image[] m_bigstars;
    Image m_bigIcon;
    Text m_bigtitle;
    Image m_scoreBar;

    Text m_bestScore;
    RankLevel m_bestLevel;
    DataGrid m_rewardGrid;
    DataGrid m_listReward;

    ConfigRankSeasonLine m_seasonnow;
    TDScoreTitle m_nowtitle;

    public PanelScoreReward()
    {
        SetPanelPrefabPath("UI/Main/PanelScoreReward");
        AddPreLoadRes("UI/Main/PanelScoreReward", EResType.UI);
        AddPreLoadRes("Atlas/Main", EResType.Atlas);
        AddPreLoadRes("Atlas/Score", EResType.Atlas);
    }

    public override void Init()
    {
        m_seasonLeftTime = m_tran.Find("bg/seasonleftTime").GetComponent<Text>();
        m_nowScore = m_tran.Find("bg/rankscore").GetComponent<Text>();

        // Five slots, star1 to star5. OnShow writes only the first MaxStar of them, so MaxStar
        // must not exceed five.
        m_bigstars = new Image[5];
        for (int i = 0; i < 5; i++)
        {
            m_bigstars[i] = m_tran.Find(string.Format("bg/score/titleimg/starGroup/star{0}", (i + 1).ToString())).GetComponent<Image>();
        }
        m_bigIcon = m_tran.Find("bg/score/titleimg").GetComponent<Image>();
        m_bigtitle = m_tran.Find("bg/score/titleimg/titlename").GetComponent<Text>();
        m_scoreBar = m_tran.Find("bg/score/scorebar/Circle").GetComponent<Image>();

        m_bestScore = m_tran.Find("bg/seasonrecord/bestScore").GetComponent<Text>();
        m_bestLevel = m_tran.Find("bg/seasonrecord/rankLevel").gameObject.AddComponent<RankLevel>();

        m_rewardGrid = m_tran.Find("bg/seasonrecord/rewardGrid/content").gameObject.AddComponent<DataGrid>();
        m_rewardGrid.SetItemRender(m_tran.Find("bg/seasonrecord/rewardGrid/content/itemReward").gameObject, typeof(ItemReward));

        m_listReward = m_tran.Find("bg/rewardGroup/ScrollDataGrid/content").gameObject.AddComponent<DataGrid>();
        m_listReward.SetItemRender(m_tran.Find("bg/rewardGroup/ScrollDataGrid/content/itemSeasonReward").gameObject, typeof(ItemRankReward));
    }

    public override void InitEvent()
    {
        m_tran.Find("bg/close").gameObject.Get().onClick += (target, eventData) =>
        {
            HidePanel();
        };
    }

    public override void OnBack()
    {
    }

    public override void OnDestroy()
    {
    }

    public override void OnHide()
    {
    }

    public override void OnShow()
    {

        m_seasonnow = ConfigRankSeason.GetNowSeason();

        System.TimeSpan span = TimeUtil.GetRemainTime((uint)m_seasonnow.EndTime);
        // With more than a full day left, the text shows days and hours. Otherwise the remaining
        // hours, minutes and seconds are put into a DateTime only to format them as HH:mm:ss.
        if (span.TotalDays > 1)
        {
            m_seasonLeftTime.text = string.Format("Till the end of Season {0}: {1} days {2} hours", m_seasonnow.Season, span.Days, span.Hours);
        }
        else
        {
            System.DateTime dt = new System.DateTime(2017, 1, 1, span.Hours, span.Minutes, span.Seconds);
            m_seasonLeftTime.text = string.Format("Till the end of Season {0}: {1}", m_seasonnow.Season, dt.ToString("HH:mm:ss"));
        }

        m_nowScore.text = string.Format("Rank Score: {0}", Global._TDPlayerInfo.honor);

        //Score
        m_nowtitle = ConfigManager.GetConfig<ConfigScoreTitle>().GetTitle(PlayerSystem.roleData.honor);

        m_bigIcon.SetSprite(ResourceManager.LoadSprite("Score", m_nowtitle.IconKeyRaise));
        m_bigtitle.text = m_nowtitle.Name;
        m_scoreBar.fillAmount = 0.5f;
        // The next title is looked up by ID + 1; when none exists, the bar is full.
        TDScoreTitle nexttitle = ConfigManager.GetConfig<ConfigScoreTitle>().GetLine(m_nowtitle.ID + 1);
        if (nexttitle == null)
        {
            nexttitle = m_nowtitle;
            m_scoreBar.fillAmount = 1f;
        }
        else
        {
            // Progress runs from this title's lower bound to the next one's. For example, bounds
            // 1000 and 1500 with honor 1250 give 0.5.
            m_scoreBar.fillAmount = (float)(Global._TDPlayerInfo.honor - m_nowtitle.ScoreLower) / (nexttitle.ScoreLower - m_nowtitle.ScoreLower);
        }

        m_bestScore.text = string.Format("Season High Score: {0}", Global._TDPlayerInfo.honor_max);
        m_bestLevel.Show(Global._TDPlayerInfo.honor_max);

        // The season reward shown belongs to the title reached by the season-best honor, not the
        // current one.
        TDScoreTitle currenttitle = ConfigManager.GetConfig<ConfigScoreTitle>().GetTitle(PlayerSystem.roleData.honor_max);

        ConfigRewardLine seasonreward = ConfigManager.GetConfig<ConfigReward>().GetLine(currenttitle.SeasonReward);
        m_rewardGrid.Data = seasonreward.ItemList;

        // Copies every title, drops the last array entry, and sorts the rest by descending ID, so
        // the highest title is listed first.
        List<TDScoreTitle> datalist = new List<TDScoreTitle>(ConfigManager.GetConfig<ConfigScoreTitle>().m_dataArr);
        datalist.RemoveAt(datalist.Count - 1);
        datalist.Sort((TDScoreTitle a, TDScoreTitle b) => { return b.ID.CompareTo(a.ID); });
        m_listReward.Data = datalist.ToArray();

        // Stars below Star use star2 and the rest up to MaxStar use star1. For example, Star 2 of
        // MaxStar 4 gives two star2 slots and two star1 slots.
        for (int i = 0; i < m_nowtitle.MaxStar; i++)
        {
            if (i < m_nowtitle.Star)
            {
                m_bigstars[i].SetSprite(ResourceManager.LoadSprite("Common2", "star2"));
            }
            else
            {
                m_bigstars[i].SetSprite(ResourceManager.LoadSprite("Common2", "star1"));
            }
        }
        UIEffect.ShowEffectBefore(m_scoreBar.transform, "UI4_paiweisaijiangli_beijing");
    }

    public override void Update()
    {
        // Null until OnShow has run. After that, every Update call rebuilds the countdown with the
        // same rule as OnShow.
        if (m_seasonnow != null)
        {
            System.TimeSpan span = TimeUtil.GetRemainTime((uint)m_seasonnow.EndTime);
            if (span.TotalDays > 1)
            {
                m_seasonLeftTime.text = string.Format("Till the end of Season {0}: {1} days {2} hours", m_seasonnow.Season, span.Days, span.Hours);
            }
            else
            {
                System.DateTime dt = new System.DateTime(2017, 1, 1, span.Hours, span.Minutes, span.Seconds);
                m_seasonLeftTime.text = string.Format("Till the end of Season {0}: {1}", m_seasonnow.Season, dt.ToString("HH:mm:ss"));
            }
        }
    }
}
