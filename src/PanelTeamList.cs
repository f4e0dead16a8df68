/*
 * Paged team list inside the team hall, with a recruitment message picker and create or setup
 * buttons. A page request goes out through TeamModel.send_team_list; TeamModel.TeamList dispatches
 * ui_team_list, and refreshTeamList then fills the grid, the page label and the arrows. While the
 * panel is open, Update re-requests the current page every five seconds. Item renders reach this
 * panel through the static Instance to open team details, to check and record apply clicks in a
 * per-team cooldown map, and to toggle the notice list.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;


class PanelTeamList : BasePanel
{
    DataGrid m_teamListGrid;


    GameObject btn_notice;
    GameObject btn_create;
    GameObject btn_setUp;//队伍按钮管理组件

    

    DataGrid selectTipDataGrid;
    GameObject noticeList;

    GameObject btn_left;
    GameObject btn_right;
    Text txt_page;

    PanelTeamDetail m_panelTeamDetail;

    int m_currentPage = 0;
    int m_totalPage = 0;

    /// <summary>
    /// Time.realtimeSinceStartup of the last list request made from OnShow or Update; Update
    /// measures the five-second refresh from it.
    /// </summary>
    float m_pre_send_time = 0;

    public static PanelTeamList Instance;
    /// <summary>
    /// Maps team id to the realtimeSinceStartup of the last apply click on that team;
    /// canApplyThisTeam reads it.
    /// </summary>
    public Dictionary<int, float> m_applyClickTime;


    public PanelTeamList()
    {
        // Each construction overwrites the static, so renders always talk to the latest created
        // list panel.
        Instance = this;
        SetPanelPrefabPath("root/center/teamList");
    }

    public override void Init()
    {
        m_teamListGrid = m_tran.Find("ScrollDataGrid/content").gameObject.AddComponent<DataGrid>();
        m_teamListGrid.SetItemRender(m_tran.Find("ScrollDataGrid/content/render").gameObject, typeof(TeamListItemRender));

        //招募相关
        noticeList = m_tran.Find("noticeList").gameObject;
        selectTipDataGrid = m_tran.Find("noticeList/selectTipDataGrid/content").gameObject.AddComponent<DataGrid>();
        selectTipDataGrid.SetItemRender(m_tran.Find("noticeList/selectTipDataGrid/content/render").gameObject, typeof(TeamRecruitMsgItemRender));
        // Fills the recruit message grid once here, and again each time clickBtnNotice opens the
        // list.
        setSelectTip();
        m_tran.Find("recruitMsg").gameObject.AddComponent<PanelRecruitMsg>();

        btn_left = m_tran.Find("page/btn_left").gameObject;
        btn_right = m_tran.Find("page/btn_right").gameObject;
        txt_page = m_tran.Find("page/txt_page").GetComponent<Text>();
        // The page label and both arrows stay blank and hidden until the first list reply sets the
        // page info.
        txt_page.text = "";
        btn_left.SetActive(false);
        btn_right.SetActive(false);

        btn_create = m_tran.Find("btn_create").gameObject;
        btn_setUp = m_tran.Find("btn_setUp").gameObject;

        m_panelTeamDetail = AddView<PanelTeamDetail>();

        m_applyClickTime = new Dictionary<int, float>();
    }

    public override void InitEvent()
    {
        GameDispatcher.AddEventListener("ui_team_list", refreshTeamList);
        GameDispatcher.AddEventListener("ui_team_info_change", teamInfoChange);

        UGUIClickHandler.Get(m_tran.Find("btn_notice").gameObject).AddPointerClick(delegate (GameObject target, UnityEngine.EventSystems.PointerEventData eventData)
        {
            clickBtnNotice();
        });

        UGUIClickHandler.Get(btn_create).AddPointerClick(delegate (GameObject target, UnityEngine.EventSystems.PointerEventData eventData)
        {
            btnCreate();
        });
        UGUIClickHandler.Get(btn_setUp).AddPointerClick(delegate (GameObject target, UnityEngine.EventSystems.PointerEventData eventData)
        {
            btnPublic();
        });

        UGUIClickHandler.Get(m_tran.Find("noticeList/mask").gameObject).AddPointerClick(delegate (GameObject target, UnityEngine.EventSystems.PointerEventData eventData)
        {
            clickBtnNotice();
        });

        UGUIClickHandler.Get(btn_left).AddPointerClick(delegate (GameObject target, UnityEngine.EventSystems.PointerEventData eventData)
        {
            clickLeft();
        });
        UGUIClickHandler.Get(btn_right).AddPointerClick(delegate (GameObject target, UnityEngine.EventSystems.PointerEventData eventData)
        {
            clickRight();
        });
        
    }

    public override void OnShow()
    {
        // Always asks for page 1 on show, so the page the player was on is not kept across a hide
        // and show.
        TeamModel.send_team_list(1);
        setCreateBtn();

        // Restarts the auto-refresh timer so Update does not send a second request right after
        // this one.
        m_pre_send_time = Time.realtimeSinceStartup;

    }

    void refreshTeamList()
    {
        toc_team_list data = TeamModel.TeamList;
        if (data == null) return;
        m_teamListGrid.Data = data.teams;
        m_currentPage = data.page;
        m_totalPage = data.total_page;
        txt_page.text = string.Format("{0}/{1}", m_currentPage, data.total_page);
        // Pages are 1-based: on page 1 of 3 only the right arrow shows, on page 3 of 3 only the
        // left, and on page 1 of 1 neither does.
        if (m_currentPage <= 1)
        {
            btn_left.gameObject.SetActive(false);
        }
        else
            btn_left.gameObject.SetActive(true);

        if (m_currentPage >= m_totalPage)
        {
            btn_right.gameObject.SetActive(false);
        }
        else
            btn_right.gameObject.SetActive(true);


    }

    void clickLeft()
    {
        // m_currentPage changes only when the reply arrives, so two quick clicks before a reply
        // both request the same page.
        if (m_currentPage > 1)
        {
            TeamModel.send_team_list(m_currentPage - 1);
        }

    }
    void clickRight()
    {
        if (m_currentPage < m_totalPage)
        {
            TeamModel.send_team_list(m_currentPage + 1);
        }
    }

    void btnCreate()
    {
        PanelCreateTeam.open();
    }

    void btnPublic()
    {
        if (TeamModel.getIsSelfCaptain() == false)
        {
            TipsManager.Instance.ShowTips("Only team leader can set team info");
            return;
        }
        //调起公开界面
        PanelCreateTeam.openSetUpUI();
    }

    void setCreateBtn()
    {
        // Players without a team fall into the else branch, because getIsSelfCaptain is false when
        // there is no team.
        if (TeamModel.getIsSelfCaptain())
        {
            btn_create.SetActive(false);
            btn_setUp.SetActive(true);
        }
        else
        {
            btn_create.SetActive(true);
            btn_setUp.SetActive(false);
        }
    }

    public void clickBtnNotice()
    {
        if (TeamModel.getIsSelfCaptain()==false)
        {
            TipsManager.Instance.ShowTips("Only team leader can post recruitment message");
            return;
        }
        // The mask and the recruit message rows also route through this method, so these checks
        // apply when the list is closed as well as when it is opened.
        if (TeamModel.getIsTeamPublic()==false)
        {
            TipsManager.Instance.ShowTips("Only public team can post recruitment message");
            return;
        }
		
        // Toggles the list, so the same call opens it when hidden and closes it when shown.
        noticeList.SetActive(!noticeList.activeSelf);

        if (noticeList.activeSelf)
            setSelectTip();
    }

    void setSelectTip()
    {
        List<ConfigTeamRecruitLine> tipList = ConfigManager.GetConfig<ConfigTeamRecruit>().getRecruitLines();
        // Rows come straight from the recruit config, in the order getRecruitLines returns them.
        selectTipDataGrid.Data = tipList.ToArray();
    }

    void teamInfoChange()
    {
        // Re-evaluated on every ui_team_info_change, so becoming or ceasing to be captain swaps
        // the create and setup buttons.
        setCreateBtn();
    }

    public void showTeamDetail(int teamId)
    {
        ShowView(m_panelTeamDetail, new object[] { teamId });
    }
    public void addApplyClickTime(int teamId)
    {
        if (m_applyClickTime == null)
            return;

        // Overwrites any earlier time, so each accepted click restarts that team's cooldown.
        m_applyClickTime[teamId] = Time.realtimeSinceStartup;
    }

    public bool canApplyThisTeam(int teamId)
    {
        if (m_applyClickTime == null)
            return true;
        if (m_applyClickTime.ContainsKey(teamId)==false)
        {
            return true;
        }
        // With CD_APPLY at 3 and a click at 10.0, a check at 12.5 gives 2.5 and returns false,
        // while one at 13.1 gives 3.1 and returns true; a gap of exactly 3 is still refused.
        return Time.realtimeSinceStartup - m_applyClickTime[teamId] > TeamDefine.CD_APPLY;
    }


    public override void OnHide()
    {

    }

    public override void OnBack()
    {
		
    }

    public override void OnDestroy()
    {
        GameDispatcher.RemoveEventListener("ui_team_list", refreshTeamList);
        GameDispatcher.RemoveEventListener("ui_team_info_change", teamInfoChange);
        // Clearing the map drops all cooldowns, so a newly built panel starts with none.
        if(m_applyClickTime != null)
        {
            m_applyClickTime.Clear();
        }
	   
    }

	public override void Update()
    {
        // Fires once more than 5 real seconds have passed since the last request; before any
        // reply, m_currentPage is still 0, so page 0 is requested.
        if (IsOpen() && Time.realtimeSinceStartup - m_pre_send_time > 5)
        {
            TeamModel.send_team_list(m_currentPage);
            m_pre_send_time = Time.realtimeSinceStartup;
        }
    }

}
