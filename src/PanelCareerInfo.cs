/*
 * Shows a player's career screen as a tab bar in which each tab name selects one sub-view from a
 * dictionary. Changing tabs hides the previously shown view and shows the chosen one with this
 * panel's params. OnShow reads params[0] as another player's career data; it requests that
 * player's card info and sets the Master tab by level. Without params it uses the local player's
 * own data. The card info reply updates the corps name and the friend card tab. Init must run
 * before OnShow, because the dictionary and the toggle objects are set there.
 */
using System.Collections.Generic;

using DG.Tweening;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

using GameLogic;

public class PanelCareerInfo : BasePanel {
    private Tabbar m_tabbar;
    private PanelCareerOverall m_careerOverall;
    private PanelCareerHeroStat m_careerHeroStat;

    /// <summary>
    /// Keys double as tab names and as names of toggle objects under Title, so a tab change looks
    /// up its view directly; an unknown name throws.
    /// </summary>
    private Dictionary<string, BasePanel> viewDic;

    /// <summary>
    /// The view currently shown; it stays null until the first tab change.
    /// </summary>
    private BasePanel lastPanel = null;
    private GameObject ToggleFriendCard;
    private GameObject ToggleMaster;

    public PanelCareerInfo() {
        SetPanelPrefabPath("UI/PlayerInfo/PanelPlayerInfo");
        this.AddPreLoadRes("UI/PlayerInfo/PanelPlayerInfo", EResType.UI);
        this.AddPreLoadRes("Atlas/PlayerInfo", EResType.Atlas);
        this.AddPreLoadRes("Atlas/Role", EResType.Atlas);
        this.AddPreLoadRes("Atlas/Common2", EResType.Atlas);
        this.AddPreLoadRes("Atlas/Achievement", EResType.Atlas);

        this.AddPreLoadPanel<PanelCareerOverall>();
        this.AddPreLoadPanel<PanelCareerHeroStat>();
    }

    public override void Init() {
        m_tabbar = m_tran.Find("TitleList/ScrollDataGrid/Title").gameObject.AddComponent<Tabbar>();
        m_tabbar.onTabChange += OnTabChange;

        viewDic = new Dictionary<string, BasePanel>();
        viewDic.Add("TogglePlayerInfo", this.AddView<PanelCareerOverall>());
        viewDic.Add("ToggleHeroData", this.AddView<PanelCareerHeroStat>());
        viewDic.Add("ToggleFriendCard", this.AddView<PanelCareerFriendCard>());
        viewDic.Add("ToggleHonorInfo", this.AddView<PanelCareerHonorInfo>());
        viewDic.Add("ToggleCreditInfo", this.AddView<PanelCareerCreditInfo>());
        viewDic.Add("ToggleBattleHistory", this.AddView<PanelCareerBattleHistory>());
        viewDic.Add("TogglePlayerAchievement", this.AddView<PanelCareerPlayerAchievement>());
        viewDic.Add("ToggleMaster", this.AddView<PanelCareerMasterInfo>());
        viewDic.Add("ToggleCloseFriend", this.AddView<PanelCloseFriendInfo>());

        // OnOpenCredit's index 4 matches ToggleCreditInfo, the fifth key added here.
        foreach (string tabName in viewDic.Keys) {
            m_tabbar.AddTab(tabName, (GameObject)null);
        }

        ToggleFriendCard = m_tran.Find("TitleList/ScrollDataGrid/Title/ToggleFriendCard").gameObject;
        ToggleMaster = m_tran.Find("TitleList/ScrollDataGrid/Title/ToggleMaster").gameObject;
    }

    private void OnTabChange(string tabName) {
        if (lastPanel != null) {
            lastPanel.HidePanel();
        }

        // Every view receives the same m_params, so all tabs show the same player.
        ShowView(viewDic[tabName], m_params, false);
        lastPanel = viewDic[tabName];
    }

    public override void InitEvent() {
        UGUIClickHandler.Get(m_tran.Find("btnback")).AddPointerClick((g, e) => {
            this.HidePanel();
        });

        AddEventListener("UI_SHOW_CREDIT", OnOpenCredit);
    }

    public override void OnShow() {
        // forced: the tab shown last time shows again with this showing's player
        m_tabbar.ShowTab(0, null, true);
        long playerid;

        // Params mean another player's data; the as cast yields null for any other type, and
        // toc.player_id would then throw.
        if (HasParams(1)) {
            toc_player_view_career_data toc = m_params[0] as toc_player_view_career_data;

            playerid = toc.player_id;
            NetLayer.Send(new tos_player_view_card_info { player_id = playerid });
            // The Master tab shows only at level 5 or higher, so level 4 hides it.
            ToggleMaster.TrySetActive(toc.level >= 5);
            AchieveManager.RequestAchievement();
        } else
          {
            playerid = PlayerSystem.roleId;

            ((viewDic["TogglePlayerInfo"]) as PanelCareerOverall).UpdateCorps(CorpsDataManager.m_corpsData.name);
            ToggleMaster.TrySetActive(PlayerSystem.roleData.level >= 5);
            ToggleFriendCard.TrySetActive(true);
        }
    }

    void OnOpenCredit() {
        m_tabbar.ShowTab(4, null);
    }

    /// <summary>
    /// For another player, the friend card tab follows is_show; for the local player it keeps
    /// OnShow's setting.
    /// </summary>
    void Toc_player_view_card_info(toc_player_view_card_info toc) {
        if (toc.player_id != PlayerSystem.roleId) {
            ToggleFriendCard.TrySetActive(toc.card_info.is_show);
        }
        ((viewDic["TogglePlayerInfo"]) as PanelCareerOverall).UpdateCorps(toc.corps_name);
    }

    public override void OnHide() {
        // the open view hides for good, so it doesn't show again with the last player's params
        if (lastPanel != null) lastPanel.HidePanel();
    }

    public override void OnBack() {

    }

    public override void OnDestroy() {

    }

    public override void Update() {

    }
}
