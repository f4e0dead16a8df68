/*
 * Team hall window that hosts two tabbed child views: the team list and the player's own team. The
 * Tabbar only reports tab names, and OnTabChange maps each name to its view through viewDic,
 * hiding the previously shown view. Showing the hall tells the server the player entered it,
 * requests the recruit list and selects tab 0. Hiding it tells the server the player left and
 * turns all toggles off. A ui_team_info_change listener falls back to tab 0 once the player has no
 * team.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;

public class PanelTeamHall : BasePanel
{
    //队伍大厅
    public static PanelTeamHall instance;

    public PanelTeamHall()
    {
        SetPanelPrefabPath("UI/Team/PanelTeamHall");
        AddPreLoadRes("UI/Team/PanelTeamHall", EResType.UI);
        AddPreLoadRes("UI/Chat/ItemChat", EResType.UI);
    }

    Tabbar m_tabbar;
    Dictionary<string, BasePanel> viewDic;
    BasePanel lastPanel;

    public override void Init()
    {
        m_tabbar = m_tran.Find("root/left/TitleList/ScrollDataGrid/Title").gameObject.AddComponent<Tabbar>();
        m_tabbar.onTabChange += OnTabChange;
        viewDic = new Dictionary<string, BasePanel>();
        // The dictionary keys double as tab names, so OnTabChange can only look up views whose
        // names were added here.
        viewDic.Add("ToggleTeamList", AddView<PanelTeamList>());
        viewDic.Add("ToggleMyTeam", AddView<PanelMyTeam>());

        foreach (string tabName in viewDic.Keys)
        {
            // Tabs are registered without a panel because OnTabChange does the view switching
            // itself, and every view starts hidden.
            m_tabbar.AddTab(tabName, (BasePanel)null);
            viewDic[tabName].HidePanel();
        }
    }

    public override void InitEvent()
    {
        UGUIClickHandler.Get(m_tran.Find("root/btnBack").gameObject).AddPointerClick(delegate (GameObject target, UnityEngine.EventSystems.PointerEventData eventData)
        {
            BackClick();
        });
        GameDispatcher.AddEventListener("ui_team_info_change", teamInfoChange);

    }

    void OnTabChange( string tabName)
    {
        if (lastPanel != null)
        {
            lastPanel.HidePanel();
        }
            
        // The hall's own parameters are passed through to whichever child view is shown.
        ShowView(viewDic[tabName], m_params);
        lastPanel = viewDic[tabName];
    }

    public override void OnShow()
    {
        TeamModel.send_team_enter_hall();
        TeamModel.send_team_recruit_list();
        m_tabbar.ShowTab(0);

    }


    void teamInfoChange()
    {
        if (TeamModel.TeamInfo == null)
        {
            // TeamInfo becomes null when the player is kicked or leaves, and in that case the hall
            // switches back to the first tab.
            m_tabbar.ShowTab(0);
        }
    }
    void BackClick()
    {
        HidePanel();

    }


    public override void OnHide()
    {
        // Pairs with send_team_enter_hall in OnShow, so each show or hide of the hall sends
        // exactly one of the two messages.
        TeamModel.send_team_leave_hall();
        m_tabbar.SetAllTogglesOn(false);
    }

    public override void OnBack()
    {

    }

    public override void OnDestroy()
    {
        // Removes the listener added in InitEvent so the handler does not keep running after the
        // panel is destroyed.
        GameDispatcher.RemoveEventListener("ui_team_info_change", teamInfoChange);
    }

    public override void Update()
    {

    }

    public static void open()
    {
        UIManager.PopPanel<PanelTeamHall>();
    }

    public static void close()
    {
        UIManager.HidePanel<PanelTeamHall>();
    }
}
