/*
 * Lets the player pick people from a list and send them a team invitation. Tabs choose the source:
 * online friends, recent fight players, and pop-up tabs for new and nearby players. For friends or
 * recent, the model is asked to request data first. If a request goes out, the tip shows a waiting
 * text, and the matching Toc_ handler rebuilds the grid if that tab is still current. The invite
 * button gathers ids from the ticked grid rows and passes them with an invite type derived from
 * the current tab name.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class PanelInvite : BasePanel {
    private Tabbar m_tabbar;
    private Toggle m_toggleSelectAll;
    private DataGrid m_dataGrid;
    private Text m_txt3;
    private Text m_txtTip;
    private PopMenu m_popTabs;
	
	public PanelInvite(){
		base.SetPanelPrefabPath("UI/Main/PanelInvite");
        AddPreLoadRes("UI/Main/PanelInvite", EResType.UI);
        AddPreLoadRes("Atlas/Common2", EResType.Atlas);
	}

    public override void Init() {
        // tabbar 
        m_tabbar    = m_tran.Find("tabbar").gameObject.AddComponent<Tabbar>();
        m_tabbar.AddTab("invite");
        m_tabbar.AddTab("recent");

        // 邀请新人
        m_popTabs = PopMenu.CreateTabs(m_tran.Find("tabbar").GetComponent<ToggleGroup>(), new[]{
            new PopMenuItem { Name = "newer", Label = "Invite new" },
            new PopMenuItem { Name = "nearby", Label = "Nearby invitation" }
        });
        m_popTabs.SetBgOpposite();

        // The pop-up menu's two toggles become extra tabs, so 'Invite new' and 'Nearby invitation'
        // go through the same onTabClick path as the fixed tabs; Toggles[0] and Toggles[1] follow
        // the order of the items above.
        m_tabbar.AddTab("newer", m_popTabs.Toggles[0]);
        m_tabbar.AddTab("nearby", m_popTabs.Toggles[1]);
        
        m_toggleSelectAll   = m_tran.Find("toggleSelectAll").GetComponent<Toggle>();
        m_txt3              = m_tran.Find("imgDgTitile/txt3").GetComponent<Text>();
        m_txtTip            = m_tran.Find("txtTip").GetComponent<Text>();
        m_dataGrid          = m_tran.Find("ScrollDataGrid/content").gameObject.AddComponent<DataGrid>();

        // Each grid row is built from the item template with ItemRenderInvite attached, which the
        // invite and select-all handlers rely on when casting rows.
        m_dataGrid.SetItemRender(m_tran.Find("ScrollDataGrid/content/item").gameObject, typeof(ItemRenderInvite));
    }

    public override void InitEvent() {
        ClickListener.Get(m_tran.Find("btnInvite")).onClick = OnBtnInviteClick;
        ClickListener.Get(m_tran.Find("btnClose")).onClick = delegate {
            HidePanel();
        };
        ClickListener.Get(m_tran.Find("btnHelp")).onClick = delegate {
            UIManager.ShowTipMulTextPanel("Help", null, 610, 440);
        };
        ClickListener.Get(m_tran.Find("btnMore")).onClick = delegate {
            m_popTabs.Show(new Vector2(185, 253));
        };


        m_tabbar.onTabClick += OnTabarClick;
        m_toggleSelectAll.onValueChanged.AddListener(OnToggleSelectAllChanged);
    }

    void OnBtnInviteClick(GameObject target, PointerEventData eventdata) {
        List<long> selectedIdList = new List<long>();
        // A ticked row adds one id for whichever data type it holds, and rows of neither type add
        // nothing; for example, three ticked friend rows give three player_id values.
        for (int i = 0; i < m_dataGrid.ItemRenders.Count; i++) {
            var item = m_dataGrid.ItemRenders[i] as ItemRenderInvite;
            if (item != null && item.ToggleSelected) {
                p_team_player_info playerinfo = item.m_renderData as p_team_player_info;
                if (playerinfo != null)
                    selectedIdList.Add(playerinfo.id);

                p_friend_data frienddata = item.m_renderData as p_friend_data;
                if (frienddata != null)
                    selectedIdList.Add(frienddata.player_id);
            }
        }

        if (selectedIdList.Count > 0) {
            // The invite type comes from the current tab name. The panel closes only when at least
            // one id was sent, and an empty selection leaves it open with a hint.
            TeamModel.InvitePlayers(selectedIdList.ToArray(), (int)TeamModel.GetInviteType(m_tabbar.CurTab.name));

            TipsManager.Instance.showTips("Invitation sent");
            HidePanel();
        }
        else {
            TipsManager.Instance.showTips("You haven't selected anyone");
        }
    }

    void OnToggleSelectAllChanged(bool value) {
        // Applies the new state to every ItemRenderInvite row currently in the grid, overriding
        // individual ticks.
        for (int i = 0; i < m_dataGrid.ItemRenders.Count; i++) {
            var item = m_dataGrid.ItemRenders[i] as ItemRenderInvite;
            if (item == null) continue;
            item.ToggleSelected = value;
        }
    }

    void OnTabarClick(string tabName) {
        // 最近战斗
        if (tabName == "recent") {
            // A true result means a request is in flight: only the waiting text is shown, and
            // Toc_team_last_fight_list fills the grid later. False means the data is already at
            // hand, so the view is built now.
            if (TeamModel.RequestRecentFightPlayerList())
                m_txtTip.text = "Wait a minute...";
            else
                UpdateView(tabName);
        }
        else if (tabName == "invite") {
            // Same pattern for friends: a pending request leaves the grid to
            // Toc_player_friend_data.
            if (FriendModel.RequestFriendList(false))
                m_txtTip.text = "Wait a minute...";
            else
                UpdateView(tabName);
        }
        else {
            UpdateView(tabName);
        }

        // Select-all is cleared on each tab change; if it was on, its change listener then unticks
        // every row in the grid.
        m_toggleSelectAll.isOn = false;
    }

	public override void OnShow() {
        // 'newer' is disabled with a message each time the panel shows, before the first tab is
        // shown.
        m_tabbar.EnableTab("newer", false, "Not available yet");
        m_tabbar.ShowTab(0);
	}

	public override void OnHide() {
	}
	
	public override void OnBack() {
	}

    public override void OnDestroy() {
    }

    public override void Update() {
    }

    private void Toc_team_last_fight_list(toc_team_last_fight_list proto) {
        // Ignores the reply unless the recent tab is still current, so a late answer cannot
        // replace another tab's list.
        if (m_tabbar.CurTab.name != "recent") return;

        UpdateView();
    }

    private void Toc_player_friend_data(toc_player_friend_data proto) {
        if (m_tabbar.CurTab.name != "invite") return;

        UpdateView();
    }

    private void UpdateView(string tabName = null) {
        // Called without a name by the reply handlers, so the current tab decides what to rebuild.
        if (tabName == null) tabName = m_tabbar.CurTab.name;

        if (tabName == "invite") {
            m_txt3.text = "Status";
            List<p_friend_data> onlineFriendList = new List<p_friend_data>();
            var datas = FriendModel.m_friendList;
            for (int i = 0; i < datas.Count; i++) {
                // Keeps friends whose handle is above zero; the empty-list tip treats these as
                // online friends.
                if (datas[i].handle > 0) onlineFriendList.Add(datas[i]);
            }
            m_dataGrid.Data = onlineFriendList.ToArray();
            m_txtTip.text = m_dataGrid.Data.Length == 0 ? "No online following friend" : "";
        }
        else if (tabName == "recent") {
            m_txt3.text = "Status";
            m_dataGrid.Data = TeamModel.LastFightPlayerList;
            m_txtTip.text = m_dataGrid.Data.Length == 0 ? "No result" : "";
        }
        else if (tabName == "newer") {
        }
        else if (tabName == "nearby") {
            m_txt3.text = "Distance";
            // Nearby is given an empty array, so its tip always reads 'No result'.
            m_dataGrid.Data = new object[] { };
            m_txtTip.text = m_dataGrid.Data.Length == 0 ? "No result" : "";
        }
    }
}
