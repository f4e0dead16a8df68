/*
 * Hosts the mission and achievement pages as tabs of one panel. The constructor preloads the
 * prefabs and atlases and registers the seven child panels for preloading. Init adds each child as
 * a view to a Tabbar on the title bar, keyed by toggle name. OnShow opens the tab named by the
 * first parameter, or else the first tab. It then refreshes the bubbles on the daily and growth
 * toggles. The rune toggle shows only once the player's level reaches the configured "Rune" level,
 * and a level-up event checks this again.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelMissionAndAchieve : BasePanel
{
    // 任务模块
    GameObject m_frame = null;
    GameObject m_toggleGrid = null;
    GameObject m_titleBg = null;
    Tabbar m_tabbar;
    GameObject m_btnDailyTask;
    GameObject m_btnGrowTask;
    GameObject m_btnGetRun;

    EnumTabBtn m_curTabBtn = EnumTabBtn.normal;

    public PanelMissionAndAchieve()
    {
        SetPanelPrefabPath("UI/Mission/PanelMissionAndAchieve");
        AddPreLoadRes("UI/Mission/PanelMissionAndAchieve", EResType.UI);
        AddPreLoadRes("UI/Mission/PanelDailyTask", EResType.UI);
        AddPreLoadRes("UI/Mission/PanelHeroMission", EResType.UI);
        AddPreLoadRes("UI/Achievement/PanelAchievement", EResType.UI);
        AddPreLoadRes("Atlas/Activity", EResType.Atlas);
        AddPreLoadRes("Atlas/Mission", EResType.Atlas);

        this.AddPreLoadPanel<PanelDailyTask>();
        this.AddPreLoadPanel<PanelGrowTask>();
        this.AddPreLoadPanel<PanelHeroMission>();
        this.AddPreLoadPanel<PanelAchievement2>();
        this.AddPreLoadPanel<PanelGetGold>();
        this.AddPreLoadPanel<PanelGetHero>();
        this.AddPreLoadPanel<PanelGetRune>();
    }

    public override void Init()
    {
        // These toggle names are the strings a caller can pass as the first parameter to pick a
        // tab in OnShow.
        m_tabbar = m_tran.Find("frame_corps_list/title").gameObject.AddComponent<Tabbar>();
        m_tabbar.AddTab("ToggleDailyMission", this.AddView<PanelDailyTask>());
        m_tabbar.AddTab("ToggleGrowTask", this.AddView<PanelGrowTask>());
        m_tabbar.AddTab("ToggleHeroMission", this.AddView<PanelHeroMission>());
        m_tabbar.AddTab("ToggleAchieve", this.AddView<PanelAchievement2>());
        m_tabbar.AddTab("ToggleGetGold", this.AddView<PanelGetGold>());
        m_tabbar.AddTab("ToggleGetHero", this.AddView<PanelGetHero>());
        m_tabbar.AddTab("ToggleGetRune", this.AddView<PanelGetRune>());
        // Kept so bubbles can be anchored on the daily and growth toggles and the rune toggle can
        // be shown or hidden by level.
        m_btnDailyTask = m_tran.Find("frame_corps_list/title/ToggleDailyMission").gameObject;
        m_btnGrowTask = m_tran.Find("frame_corps_list/title/ToggleGrowTask").gameObject;
        m_btnGetRun = m_tran.Find("frame_corps_list/title/ToggleGetRune").gameObject;
    }

    public override void InitEvent()
    {
        UGUIClickHandler.Get(m_tran.Find("btnback").gameObject).onPointerClick += (target, eventData) =>
        {
            UIManager.ShowPanel<PanelMain2>();
        };

        AddEventListener("ui_bubble_change", UpdateBubble);

        AddEventListener<int, int>("mainplayer_level_up", LevelUp);
    }

    private void UpdateBubble()
    {
        // Both bubbles are refreshed on each "ui_bubble_change" event and on each OnShow.
        GameCore.BubbleManager.ShowBubble("DailyTask", m_btnDailyTask.transform, false, true);
        GameCore.BubbleManager.ShowBubble("GrowTask", m_btnGrowTask.transform, false, true);
    }
    
    private void DailyToggleChange(bool On)
    {
        if (On)
        {
            UIManager.ShowPanel<PanelDailyTask>();
        }
    }

    private void HeroToggleChange(bool On)
    {
        if (On)
        {
            UIManager.ShowPanel<PanelHeroMission>();
        }
    }

    private void AchieveToggleChange(bool On)
    {
        if (On)
        {
            UIManager.ShowPanel<PanelAchievement2>();
        }
        else
        {
            // 打完 PVP 挑战后，成就界面会有残留
            ExtendFuncHelper.TrySetActive(m_frame, true);

            UIManager.HidePanel<PanelAchievement2>();
        }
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
        // When HasParams(1) holds, the first parameter, cast to string, selects a tab by name;
        // otherwise tab 0, the daily missions, opens.
        if (HasParams(1))
        {
            var viewName = m_params[0] as string;
            m_tabbar.ShowTab(viewName);
        }
        else
        {
            m_tabbar.ShowTab(0);
        }

        UpdateBubble();

        // E.g. with a configured Rune level of 20, a level 19 player has no rune toggle and a
        // level 20 player has it.
        ExtendFuncHelper.TrySetActive(m_btnGetRun, MainPlayer.singleton.level >= ConfigManager.GetConfig<ConfigUIOpen>().GetLine("Rune").Level);
    }

    /// <summary>
    /// Both event ints are ignored; the level is read again from MainPlayer and the same rune check
    /// runs.
    /// </summary>
    void LevelUp(int lv, int lv2)
    {
        ExtendFuncHelper.TrySetActive(m_btnGetRun, MainPlayer.singleton.level >= ConfigManager.GetConfig<ConfigUIOpen>().GetLine("Rune").Level);
    }

    public override void Update()
    {

    }

    /// <summary>
    /// Values run normal = 1, events = 2, herocard = 3, achieve = 4.
    /// </summary>
    public enum EnumTabBtn
    {
        normal = 1,
        events,
        herocard,
        achieve
    }
}
