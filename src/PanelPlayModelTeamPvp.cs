/*
 * Drives a battle scoreboard panel for team play. It loads the PanelScoreBoard prefab, binds the
 * timer, score, target and per-side dot rows, and refreshes them when battle events or game-state
 * callbacks arrive. UpdateCampInfo is the hub: it reads the camp list from BattleDataCenter,
 * decides which camp goes on side A (index 0) and which on side B, and hands each camp to
 * SetCampInfo. SetCampInfo writes the score and calls UpdatePlayerStatus to size and colour that
 * side's dots. Init must run before any refresh because it resolves every UI reference and the
 * play model. PanelPlayModelKillAll reuses the whole flow but shows rounds won instead of kills.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

internal class PanelPlayModelTeamPvp : PanelPlayModelBase
{
    protected PlayModels.TeamPlayModel m_gameModel;
    protected Text m_txtTimer;
    protected Text m_txtAPoint;
    protected Text m_txtBPoint;
    protected Text m_txtAim;
    protected Transform m_APointGoGroupParent;
    protected Transform m_BPointGoGroupParent;
    protected GameObject m_APointGo;
    protected GameObject m_BPointGo;
    /// <summary>
    /// Pools of dot objects, one per side. They only grow, and surplus entries are hidden rather
    /// than destroyed.
    /// </summary>
    List<GameObject> m_APointGoList;
    List<GameObject> m_BPointGoList;
    /// <summary>
    /// Kill count subtracted from the local hero's camp score. It is nonzero only under hero_teach
    /// rules, where OnShow captures that camp's kills at that moment so the displayed score starts
    /// from zero.
    /// </summary>
    private int minusValue = 0;
    #region 内建事件
    /// <summary>
    /// 构造函数
    /// </summary>
    public PanelPlayModelTeamPvp()
    {
        SetPanelPrefabPath("UI/Battle/PanelScoreBoard");
        AddPreLoadRes("UI/Battle/PanelScoreBoard", EResType.UI);
    }
    /// <summary>
    /// 初始化
    /// </summary>
    public override void Init()
    {
        base.Init();
        m_txtTimer = m_tran.Find("Time").GetComponent<Text>();
        m_txtAPoint = m_tran.Find("APoint").GetComponent<Text>();
        m_txtBPoint = m_tran.Find("BPoint").GetComponent<Text>();
        // m_txtAim 目标显示
        m_txtAim = m_tran.Find("Aim").GetComponent<Text>();

        // UpdatePlayerStatus clones this template whenever either side needs more dots, and
        // parents the copy under that side's group.
        m_APointGo = m_tran.Find("AWin/ItemWin").gameObject;
        m_APointGoGroupParent = m_tran.Find("AWin");
        m_BPointGo = m_tran.Find("BWin/ItemWin").gameObject;
        m_BPointGoGroupParent = m_tran.Find("BWin");
        m_APointGoList = new List<GameObject>();
        m_BPointGoList = new List<GameObject>();
        // The cast yields null when the current play model is not a TeamPlayModel; Update and the
        // rule check just below then skip, but SetCampInfo would dereference it.
        m_gameModel = global::졶.WorldManager.singleton.GetPlayModel() as PlayModels.TeamPlayModel;
        AddView<PanelAttackCd>();
        ShowGroupView<PanelAttackCd>();

        // The start tip appears only when the play model cast succeeded and the rule type string
        // contains team_pvp_.
        if (m_gameModel != null && m_gameModel.gameRuleLine.Type.Contains("team_pvp_"))
        {
            // 开局提示
            TipsManager.Instance.ShowTips("Match starts in", default(Vector4), default(Vector2), 3, 3f);
        }
    }

    /// <summary>
    /// 初始化事件监听
    /// </summary>
    public override void InitEvent()
    {
        base.InitEvent();
        // Each of these events rescores both sides, since kills, revives, joins and leaves change
        // both the scores and the dot counts.
        AddEventListener("battle_get_game_info", UpdateCampInfo);
        AddEventListener("player_revive", UpdateCampInfo);
        AddEventListener("player_killed", UpdateCampInfo);        
        AddEventListener("ow_player_leave", UpdateCampInfo);
        AddEventListener("ow_player_join", UpdateCampInfo);
        AddEventListener("hero init complete", UpdateCampInfo);
        AddEventListener<HeroBase>("player_revive", OnPlayerRevive);
        // Clicking anywhere on the panel root opens the game info panel through
        // ShowGameInfoPanelDown.
        UGUIClickHandler.Get(m_tran.gameObject).AddListener((go, eventData) => { ShowGameInfoPanelDown(); });
    }

    /// <summary>
    /// 帧更新
    /// </summary>
    public override void Update()
    {
        if (m_gameModel == null )
            return;       

        // Whole seconds of elapsed battle time are split into minutes and a remainder. For
        // example, 125.7 floors to 125, giving 2 and 5 and the text 02:05. Minutes are not capped,
        // so 6000 seconds shows 100:00.
        int gameTime = Mathf.FloorToInt(BattleDataCenter.singleton.gameTime);
        int minute = gameTime / 60;
        int second = gameTime - minute * 60;
        m_txtTimer.text = $"{minute:00}:{second:00}";
    }
    #endregion

    #region 自定义处理方法
    public override void OnShow()
    {
        // Reset first so an offset from an earlier showing never carries into a rule that is not
        // hero_teach.
        minusValue = 0;
        ConfigGameRuleLine ruleLine = ConfigManager.GetConfig<ConfigGameRule>().GetLineByType(global::졶.WorldManager.singleton.GetGameRuleLine().Type);
        if (ruleLine.GameType == "hero_teach")
        {
            int heroCamp = HeroMain.singleton.heroData.camp;
            p_camp_info[] campInfos = BattleDataCenter.singleton.CampInfos;
            // If several entries share the hero's camp, the kill count of the last one wins.
            for (int i = 0; i < campInfos.Length; i++)
            {
                if (heroCamp == campInfos[i].camp)
                {
                    minusValue = campInfos[i].kill;
                }
            }
        }
        UpdateCampInfo();
    }
    private void OnPlayerRevive(HeroBase player)
    {
        UpdateCampInfo();
    }

    protected void UpdateCampInfo()
    {
        p_camp_info[] campInfos = BattleDataCenter.singleton.CampInfos;
        // Camp data may not have arrived yet. In that case log it and leave the texts unchanged.
        if (campInfos == null)
        {
            Logger.Log($"<color=#66FF33>【街机】campInfos(BattleDataCenter.singleton.CampInfos)为null....</color>");
            return;
        }
        // With a local hero, the hero's camp always goes to side A and every other camp to side B,
        // whatever order they arrive in. Without a hero, array order decides: the first camp is A
        // and every later index lands on B.
        if (HeroMain.singleton != null)
        {
            int heroCamp = HeroMain.singleton.heroData.camp;
            for (int i = 0; i < campInfos.Length; i++)
            {
                if (heroCamp == campInfos[i].camp)
                {
                    SetCampInfo(campInfos[i], 0);
                }
                else
                {
                    SetCampInfo(campInfos[i], 1);
                }
            }
        }
        else
        {
            for (int i = 0; i < campInfos.Length; i++)
            {
                SetCampInfo(campInfos[i], i);
            }
        }
    }

    protected virtual void SetCampInfo(p_camp_info campInfo, int index)
    {
        // The target is rewritten on every camp update, so it follows WinParam if the model
        // changes it.
        m_txtAim.text = m_gameModel.WinParam.ToString();
        var txt = index == 0 ? m_txtAPoint : m_txtBPoint;
        // Other camps, and every camp when no local hero exists, show kills since the round began;
        // for example, kill 9 with round_begin_kill 4 shows 5. The hero's camp also subtracts
        // minusValue, so with minusValue 3 the same numbers would show 2.
        if (HeroMain.singleton == null || campInfo.camp != HeroMain.singleton.heroData.camp)
        {
            txt.text = (campInfo.kill - campInfo.round_begin_kill).ToString();
        }
        else
        {
            txt.text = (campInfo.kill - campInfo.round_begin_kill - minusValue).ToString();
        }
        UpdatePlayerStatus(campInfo, index);
    }
    /// <summary>
    /// Counts heroes in the world's hero dictionary that belong to the camp. Heroes without
    /// heroData are skipped.
    /// </summary>
    private int GetTotalPlayerCnt(int camp)
    {
        var heros = global::졶.WorldManager.singleton.GetHeroDict();
        int t = 0;
        foreach (var hero in heros)
        {
            if (hero.Value.heroData != null && hero.Value.heroData.camp == camp)
            {
                t++;
            }
        }
        return t;
    }

    /// <summary>
    /// Runs the same scan as GetTotalPlayerCnt, but counts only heroes whose heroData.alive is set.
    /// </summary>
    private int GetAlivePlayerCntByCamp(int camp)
    {
        var heros = global::졶.WorldManager.singleton.GetHeroDict();
        int t = 0;
        foreach (var hero in heros)
        {
            if (hero.Value.heroData != null && hero.Value.heroData.camp == camp && hero.Value.heroData.alive)
            {
                t++;
            }
        }
        return t;
    }

    /// <summary>
    /// Makes the side's dot row show one dot per hero in the camp and colours the dots by the alive
    /// count.
    /// </summary>
    protected void UpdatePlayerStatus(p_camp_info campInfo, int index)
    {
        int a = GetAlivePlayerCntByCamp(campInfo.camp);
        int t = GetTotalPlayerCnt(campInfo.camp);
        List<GameObject> goList = index == 0 ? m_APointGoList : m_BPointGoList;
        string aliveSprName = "battle_gray_dot";
        string deadSprName = index == 0 ? "battle_blue_dot" : "battle_red_dot";
        Transform parent = index == 0 ? m_APointGoGroupParent : m_BPointGoGroupParent;
        // Shows the first t pooled dots and hides the rest, so a shrinking team hides dots instead
        // of destroying them.
        for (int i = 0; i < goList.Count; i++)
        {
            if (i < t)
            {
                goList[i].TrySetActive(true);
            }
            else
            {
                goList[i].TrySetActive(false);
            }
        }
        // Grows the pool only when the team is larger than any seen before on this side.
        for (int i = goList.Count; i < t; i++)
        {
            GameObject go = GameObject.Instantiate(m_APointGo);
            go.transform.SetParent(parent);
            go.transform.localScale = Vector3.one;
            go.TrySetActive(true);
            goList.Add(go);
        }
        // The first a dots get the team colour (blue on side A, red on side B) and the remaining t
        // - a get gray. For example, a = 2 and t = 3 give two coloured dots and one gray. Both
        // loops stay within the first t entries, which the growth loop guarantees exist.
        for (int i = 0; i < a; i++)
        {
            goList[i].GetComponent<Image>().SetSprite(ResourceManager.LoadSprite("Battle2", deadSprName), "");
        }
        for (int i = a; i < t; i++)
        {
            goList[i].GetComponent<Image>().SetSprite(ResourceManager.LoadSprite("Battle2", aliveSprName), "");
        }
    }
    #endregion

    #region 游戏的一些内建事件
    protected override void OnGameReady()
    {
        base.OnGameReady();
    }

    /// <summary>
    /// Game begin, game done and score changes all rescore both sides, just like the battle events
    /// do.
    /// </summary>
    protected override void OnGameBegin()
    {
        base.OnGameBegin();
        UpdateCampInfo();
    }

    protected override void OnGamePlay()
    {
        TipsManager.Instance.ShowTips("Status: Match started", default(Vector4), default(Vector2), 3, 3f);
    }

    protected override void OnGameDone()
    {
        base.OnGameDone();
        UpdateCampInfo();
    }

    protected override void OnGameScoreChange()
    {
        base.OnGameScoreChange();
        UpdateCampInfo();
    }
    #endregion

    /// <summary>
    /// Does nothing while a PanelRaise is open, so the info panel never opens over it.
    /// </summary>
    private void ShowGameInfoPanelDown()
    {
        var panelRaise = UIManager.GetPanel<PanelRaise>();
        if (panelRaise != null && panelRaise.IsOpen())
        {
            return;
        }
        UIManager.PopPanel<PanelGameInfo>(null, true);
    }

}
/// <summary>
/// Scoreboard for elimination rounds. Each side shows its rounds won, and the target is the model's
/// WinRound rather than WinParam.
/// </summary>
internal class PanelPlayModelKillAll : 
    PanelPlayModelTeamPvp    
{
    protected override void SetCampInfo(p_camp_info campInfo, int index)
    {
        var txt = index == 0 ? m_txtAPoint : m_txtBPoint;
        txt.text = campInfo.win.ToString();
        m_txtAim.text = m_gameModel.WinRound.ToString();
        UpdatePlayerStatus(campInfo, index);
    }
}
