/*
 * Drives the death screen, which shows a respawn countdown, the control-rate readout, a death tip
 * and the controls for watching other players. OnShow reads the revive time from the death message
 * passed as the first panel parameter, resets the timer and picks a tip. Update then counts up
 * each frame and hides the panel once the revive time is reached. The watch buttons only dispatch
 * switch events, and the name and arrows change when the watch events come back. Opening the panel
 * dispatches ui_tip_on_battle with false, and hiding it dispatches true.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class PanelDeath : BasePanel
{
    private Text txt_rebornTime;
    private Text txt_occupyRate;
    private Text txt_tip;

    /// <summary>
    /// The death message from the latest OnShow; its killer field is looked up in the hero
    /// dictionary.
    /// </summary>
    private toc_fight_actor_die toc;

    /// <summary>
    /// Seconds until revive, taken from toc.revive_time.
    /// </summary>
    private int rebornTime = 0;
    /// <summary>
    /// Seconds elapsed since the last death message was received.
    /// </summary>
    private float m_curTime = 0;

    private GameObject m_bigGo;
    private Text m_playerName;
    private GameObject m_nextPlayer;
    private GameObject m_prePlayer;
    private GameObject m_switchViewer;
    /// <summary>
    /// Null when the play model is not an OwPlayModel, which turns off the control-rate update in
    /// Update.
    /// </summary>
    private OwPlayModel m_gameOwPlayModel;

    public PanelDeath()
    {
        this.SetPanelPrefabPath("UI/Battle/PanelDeath");
        this.AddPreLoadRes("UI/Battle/PanelDeath", EResType.UI);
    }

    public override void Init()
    {
        txt_rebornTime = m_tran.Find("Top/reborn/time").GetComponent<Text>();

        txt_occupyRate = m_tran.Find("Top/occupyRate/value").GetComponent<Text>();

        txt_tip = m_tran.Find("Center/tip/desc/Text").GetComponent<Text>();

        m_bigGo = m_tran.Find("Bottom").gameObject;
        m_playerName = m_tran.Find("Bottom/PlayerName").GetComponent<Text>();
        m_nextPlayer = m_tran.Find("Bottom/NextPlayer").gameObject;
        m_prePlayer = m_tran.Find("Bottom/PrePlayer").gameObject;
        m_switchViewer = m_tran.Find("Bottom/ViewChange").gameObject;
        // Cached once in Init and not fetched again on later shows.
        m_gameOwPlayModel = global::졶.WorldManager.singleton.GetPlayModel() as OwPlayModel;
    }

    public void SetBigGoActive(bool show)
    {
        m_bigGo.TrySetActive(show);
    }

    public override void InitEvent()
    {
        AddEventListener<HeroBase>("watch_switch_to_hero", UpdateUI);
        AddEventListener("player_no_player_can_watch", UpdateNoPlayerUI);

        // The arrows do not change the UI themselves; UpdateUI runs when a watch_switch_to_hero
        // event arrives.
        m_nextPlayer.AddClick((GameObject go, PointerEventData data) =>
        {
            GameDispatcher.Dispatch("player_switch_next_player");
        });
        m_prePlayer.AddClick((GameObject go, PointerEventData data) =>
        {
            GameDispatcher.Dispatch("player_switch_pre_player");
        });
    }

    /// <summary>
    /// Shows the watched hero's name and both arrows, and hides the view-change object.
    /// </summary>
    void UpdateUI(HeroBase hero)
    {
        m_playerName.text = hero.heroData.mRoleData.name;
        m_playerName.gameObject.TrySetActive(true);
        m_nextPlayer.TrySetActive(true);
        m_prePlayer.TrySetActive(true);
        m_switchViewer.TrySetActive(false);
    }

    /// <summary>
    /// When no player can be watched, the name, both arrows and the view-change object are all
    /// hidden.
    /// </summary>
    void UpdateNoPlayerUI()
    {
        m_playerName.gameObject.TrySetActive(false);
        m_nextPlayer.TrySetActive(false);
        m_prePlayer.TrySetActive(false);
        m_switchViewer.TrySetActive(false);
    }

    public override void OnShow()
    {
        // Without parameters, the previous toc and timer values are kept.
        if (m_params != null && m_params.Length > 0)
        {
            toc = m_params[0] as toc_fight_actor_die;
            rebornTime = toc.revive_time;
            m_curTime = 0;
        }

        // The watch area starts hidden on each show, and SetBigGoActive shows it.
        m_bigGo.TrySetActive(false);

        // If the killer is not in the hero dictionary, or the local hero has no config, the tip
        // keeps its old text and ui_tip_on_battle is not dispatched.
        if (!global::졶.WorldManager.singleton.GetHeroDict().ContainsKey(toc.killer))
        {
            return;
        }

        if (HeroMain.singleton == null || HeroMain.singleton.heroCfg == null)
        {
            return;
        }

        ConfigPanelDeathTip tipDataArr = ConfigManager.GetConfig<ConfigPanelDeathTip>();
        List<ConfigPanelDeathTipLine> validLineList = new List<ConfigPanelDeathTipLine>();
        for (int i = 0; i < tipDataArr.m_dataArr.Length; i++)
        {
            // A tip qualifies when its victim ID matches the local hero or its killer ID matches
            // the killer's hero. For example, with 3 matching lines, Random.Range(0, 3) picks
            // index 0, 1 or 2.
            if (tipDataArr.m_dataArr[i].BeKillHeroId == HeroMain.singleton.heroCfg.ID ||
                global::졶.WorldManager.singleton.GetHeroDict()[toc.killer].heroCfg.ID == tipDataArr.m_dataArr[i].KillHeroId)
            {
                validLineList.Add(tipDataArr.m_dataArr[i]);
            }
        }

        if (validLineList.Count > 0)
        {
            txt_tip.text = validLineList[UnityEngine.Random.Range(0, validLineList.Count)].Tip;
        }

        // In TeamPVP the chosen tip is replaced by a fixed line.
        if (global::졶.WorldManager.singleton.GetRuleModel() == RuleModel.TeamPVP)
        {
            txt_tip.text = "Disengage from fighting when HP is low";
        }
        GameDispatcher.Dispatch<bool>("ui_tip_on_battle", false);
    }

    public override void OnHide()
    {
        GameDispatcher.Dispatch<bool>("ui_tip_on_battle", true);
    }

    public override void OnBack()
    {

    }

    public override void OnDestroy()
    {

    }

    public override void Update()
    {
        if (!IsOpen())
        {
            return;
        }

        m_curTime += Time.deltaTime;
        // Example: with revive_time 10 and 3.7 seconds elapsed, the label shows 10 - 3 = 7, and
        // the panel hides once 10 seconds have passed.
        if (m_curTime >= rebornTime)
        {
            HidePanel();
        }
        else
        {
            txt_rebornTime.text = (rebornTime - (int)m_curTime).ToString();
        }

        // Occupy percentage (the local team's control rate) is shown only in OwPlayModel matches.
        if (m_gameOwPlayModel != null)
        {
            // The rate is truncated before the percent sign is added, so 62.9 shows as 62%.
            txt_occupyRate.text = (int)m_gameOwPlayModel.leftControlRate + "%";
        }
    }

    void Toc_fight_revive(toc_fight_revive proto)
    {
        // Only a revive for the local player's actor closes the panel before the countdown ends.
        if (BattleDataCenter.singleton.mainRoleData.uid == proto.actor)
        {
            HidePanel();
        }
    }

}
