/*
 * Two pop-up panels for the ranked season change, each opened with an object array holding a
 * season id and the best score (honor_max). PanelSeasonReward shows the finished season's period,
 * the score title reached with its stars, a bar toward the next title, and that title's reward
 * items. Its receive button sends the claim request, opens PanelSeasonBegin for the next season
 * with the same best score, hides itself and shows the rewards. PanelSeasonBegin shows the new
 * season's period and the title that the best title's reset score falls in, using the same star
 * and bar layout.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;

public class PanelSeasonBegin : BasePanel
{

    Image             m_seasonBegin;
    Text              m_seasonDuration;
    Text              m_scoreText;
    Text              m_resetScore;
    Image[]           m_bigstars;
    Image             m_bigIcon;
    Text              m_bigTitle;
    Image             m_scoreBar;

    Button             m_btnBegin;

    TDScoreTitle      m_bestTitle;
    TDScoreTitle      m_resetTitle;
    int               nowSeason;
    int               honor_max;

    ConfigRankSeasonLine m_nowSeason;


    public PanelSeasonBegin()
    {
        SetPanelPrefabPath("UI/Main/PanelSeasonBegin");

        AddPreLoadRes("UI/Main/PanelSeasonBegin", EResType.UI);
        AddPreLoadRes("Atlas/Main", EResType.Atlas);
        AddPreLoadRes("Atlas/Score", EResType.Atlas);
    }

    public override void Init()
    {
        m_seasonBegin = m_tran.Find("bg/seasonBegin").GetComponent<Image>();
        m_seasonDuration = m_tran.Find("bg/seasonDuration").GetComponent<Text>();
        m_scoreText = m_tran.Find("bg/ScoreText").GetComponent<Text>();
        m_resetScore = m_tran.Find("bg/resetScore").GetComponent<Text>();
        m_bigstars = new Image[5];
        for (int i = 0; i < 5; i++)
        {
            m_bigstars[i] = m_tran.Find(string.Format("bg/score/titleimg/starGroup/star{0}", (i + 1).ToString())).GetComponent<Image>();
        }
        m_bigIcon = m_tran.Find("bg/score/titleimg").GetComponent<Image>();
        m_bigTitle = m_tran.Find("bg/score/titleimg/titlename").GetComponent<Text>();
        m_scoreBar = m_tran.Find("bg/score/scorebar/Circle").GetComponent<Image>();
        m_btnBegin = m_tran.Find("bg/btnBegin").GetComponent<Button>();

    }

    public override void InitEvent()
    {
        UIEventListener.Get(m_btnBegin.gameObject).onClick = (GameObject target, PointerEventData eventData) =>
        {
            HidePanel();
        };
    }

    public override void OnShow()
    {
        // When HasParams(1) fails, the panel is left unfilled.
        if (HasParams(1) == false)
        {
            return;
        }
        nowSeason = (int)m_params[0];
        honor_max = (int)m_params[1];
        m_nowSeason = ConfigManager.GetConfig<ConfigRankSeason>().GetLine(nowSeason);

        // Start and end times are converted through uint into DateTime and shown as year and month
        // only.
        DateTime beginTime = TimeUtil.GetTime((uint)m_nowSeason.StartTime);
        DateTime endTime = TimeUtil.GetTime((uint)m_nowSeason.EndTime);
        string strBeginTime = beginTime.ToString("yyyy.MM");
        string strEndTime = endTime.ToString("yyyy.MM");

        m_seasonDuration.text = string.Format("Season Period: {0}-{1}", strBeginTime, strEndTime);

        //获取赛季最高星级
        m_bestTitle = ConfigManager.GetConfig<ConfigScoreTitle>().GetTitleByScore(honor_max);
        //获取重置分数对应星级
        m_resetTitle = ConfigManager.GetConfig<ConfigScoreTitle>().GetTitleByScore(m_bestTitle.ScoreReset);
        // The best title comes from honor_max, and the reset title from that title's ScoreReset.
        // The score shown here is therefore the reset score, not honor_max.
        m_scoreText.text = "Original Score: ";
        m_resetScore.text = m_bestTitle.ScoreReset.ToString();
        ExtendFuncHelper.SetSprite(m_bigIcon, ResourceManager.LoadSprite("Score", m_resetTitle.IconKeyRaise));
        m_bigTitle.text = m_resetTitle.Name;

        // Stars are drawn up to MaxStar: the first Star of them filled ('star2') and the rest
        // empty ('star1'). Slots at or past MaxStar keep their prefab sprite.
        for (int i = 0; i < m_resetTitle.MaxStar; i++)
        {
            if (i < m_resetTitle.Star)
            {
                ExtendFuncHelper.SetSprite(m_bigstars[i], ResourceManager.LoadSprite("Common2", "star2"));
            }
            else
            {
                ExtendFuncHelper.SetSprite(m_bigstars[i], ResourceManager.LoadSprite("Common2", "star1"));
            }
        }
        m_scoreBar.fillAmount = 0.5f;

        // The next title is looked up as ID + 1. A null result means no such line exists, and the
        // bar is shown full.
        TDScoreTitle _nextscoreTitle = ConfigManager.GetConfig<ConfigScoreTitle>().GetLine(m_resetTitle.ID + 1);

        if (_nextscoreTitle == null)
        {
            _nextscoreTitle = m_resetTitle;
            m_scoreBar.fillAmount = 1.0f;
            return;
        }

        // The bar shows progress from the reset title's lower bound toward the next title's. A
        // reset score of 1200 with bounds 1000 and 1400 gives 200 / 400 = 0.5, and casting the
        // divisor to float makes this a float division.
        m_scoreBar.fillAmount = (float)((m_bestTitle.ScoreReset - m_resetTitle.ScoreLower) / (float)(_nextscoreTitle.ScoreLower - m_resetTitle.ScoreLower));



    }

    public override void OnHide()
    {

    }

    public override void OnBack()
    {

    }

    public override void OnDestroy()
    {
    }

    public override void Update()
    {
    }
}

public class PanelSeasonReward : BasePanel
{

    Image             m_seasonBalance;
    Text              m_seasonDuration;
    Text              m_scoreText;
    Text              m_bestScore;
    Image[]           m_bigstars;
    Image             m_bigIcon;
    Text              m_bigTitle;
    Image             m_scoreBar;

    DataGrid          m_rewardGrid;

    Button            m_btnReceive;

    TDScoreTitle      m_bestTitle;
    int               preSeason;
    int               honor_max;
    ConfigRankSeasonLine m_preSeason;

    public PanelSeasonReward()
    {
        SetPanelPrefabPath("UI/Main/PanelSeasonReward");

        AddPreLoadRes("UI/Main/PanelSeasonReward", EResType.UI);
        AddPreLoadRes("Atlas/Main", EResType.Atlas);
        AddPreLoadRes("Atlas/Score", EResType.Atlas);
    }

    public override void Init()
    {
        m_seasonBalance = m_tran.Find("bg/seasonBalance").GetComponent<Image>();
        m_seasonDuration = m_tran.Find("bg/seasonDuration").GetComponent<Text>();
        m_scoreText = m_tran.Find("bg/ScoreText").GetComponent<Text>();
        m_bestScore = m_tran.Find("bg/bestScore").GetComponent<Text>();
        m_bigstars = new Image[5];
        for (int i = 0; i < 5; i++)
        {
            m_bigstars[i] = m_tran.Find(string.Format("bg/score/titleimg/starGroup/star{0}", (i + 1).ToString())).GetComponent<Image>();
        }
        m_bigIcon = m_tran.Find("bg/score/titleimg").GetComponent<Image>();
        m_bigTitle = m_tran.Find("bg/score/titleimg/titlename").GetComponent<Text>();
        m_scoreBar = m_tran.Find("bg/score/scorebar/Circle").GetComponent<Image>();

        Transform tran = m_tran.Find("bg/seasonReward/rewardGrid/content");
        m_rewardGrid = tran.gameObject.AddComponent<DataGrid>();
        m_rewardGrid.SetItemRender(m_tran.Find("bg/seasonReward/rewardGrid/content/itemReward").gameObject, typeof(ItemReward));

        m_btnReceive = m_tran.Find("bg/btnReceive").GetComponent<Button>();


    }

    public override void InitEvent()
    {
        UIEventListener.Get(m_btnReceive.gameObject).onClick = OnBtnReceiveClick;
    }

    public override void OnShow()
    {
        if (HasParams(1) == false)
        {
            return;
        }
        // Convert.ToInt32 accepts any convertible boxed number, while the unboxing cast on the
        // second parameter needs a boxed int exactly.
        preSeason = Convert.ToInt32(m_params[0]);
        honor_max = (int)m_params[1];
        m_preSeason = ConfigManager.GetConfig<ConfigRankSeason>().GetLine(preSeason);

        DateTime beginTime = TimeUtil.GetTime((uint)m_preSeason.StartTime);
        DateTime endTime = TimeUtil.GetTime((uint)m_preSeason.EndTime);
        string strBeginTime = beginTime.ToString("yyyy.MM");
        string strEndTime = endTime.ToString("yyyy.MM");

        m_seasonDuration.text = string.Format("Season Period: {0}-{1}", strBeginTime, strEndTime);

        // Here the title and the bar come straight from honor_max.
        m_bestTitle = ConfigManager.GetConfig<ConfigScoreTitle>().GetTitleByScore(honor_max);
        m_scoreText.text = "Best:";
        m_bestScore.text = honor_max.ToString();
        ExtendFuncHelper.SetSprite(m_bigIcon, ResourceManager.LoadSprite("Score", m_bestTitle.IconKeyRaise));
        m_bigTitle.text = m_bestTitle.Name;

        for (int i = 0; i < m_bestTitle.MaxStar; i++)
        {
            if (i < m_bestTitle.Star)
            {
                ExtendFuncHelper.SetSprite(m_bigstars[i], ResourceManager.LoadSprite("Common2", "star2"));
            }
            else
            {
                ExtendFuncHelper.SetSprite(m_bigstars[i], ResourceManager.LoadSprite("Common2", "star1"));
            }
        }
        m_scoreBar.fillAmount = 0.5f;

        // This follows the same progress rule as the begin panel, measured from honor_max: with
        // bounds 1000 and 1400, a best of 1300 fills 0.75. A title with no ID + 1 line shows a
        // full bar.
        TDScoreTitle _nextscoreTitle = ConfigManager.GetConfig<ConfigScoreTitle>().GetLine(m_bestTitle.ID + 1);

        if (_nextscoreTitle == null)
        {
            _nextscoreTitle = m_bestTitle;
            m_scoreBar.fillAmount = 1.0f;
        }
        else
        {
            m_scoreBar.fillAmount = (float)((honor_max - m_bestTitle.ScoreLower) / (float)(_nextscoreTitle.ScoreLower - m_bestTitle.ScoreLower));
        }

        // The reward grid lists the item list of the reward config line that the best title names.
        m_rewardGrid.Data = ConfigManager.GetConfig<ConfigReward>().GetLine(m_bestTitle.SeasonReward).ItemList;

    }

    public override void OnHide()
    {

    }

    public override void OnBack()
    {

    }

    public override void OnDestroy()
    {

    }

    public override void Update()
    {
    }

    void OnBtnReceiveClick(GameObject target, PointerEventData eventData)
    {
        tos_player_get_season_reward proto = new tos_player_get_season_reward();
        NetLayer.Send(proto);

        // The begin panel for the following season gets the same best score, from which it derives
        // the reset score. It is popped before this panel hides.
        UIManager.PopPanel<PanelSeasonBegin>(new object[] { (preSeason + 1), honor_max }, true, null, false, LayerType.POP);

        HidePanel();

        // The items in the reward tip are read again from config for the same title.
        ItemInfo[] rewards = ConfigManager.GetConfig<ConfigReward>().GetLine(m_bestTitle.SeasonReward).ItemList;
        PanelRewardItemTipsWithEffect.DoShow(rewards, false, LayerType.POP);
    }

    private static void Toc_player_season_reward(toc_player_season_reward toc)
    {
        // Opens this panel with the message's season and honor_max as the two parameters that
        // OnShow reads.
        UIManager.PopPanel<PanelSeasonReward>(new object[] { toc.season, toc.honor_max }, true, null, false, LayerType.POP);
    }

}
