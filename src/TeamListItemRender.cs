/*
 * Renders one row of the team hall list: members out of five, team name, leader name and a label
 * for the join rule. Tapping the join button sends an apply request, subject to the per-team
 * cooldown kept by PanelTeamList. Tapping anywhere else on the row opens that team's detail view.
 * Click handlers are cleared and re-added on each OnSetData so they never stack on a row that gets
 * new data.
 */
using UnityEngine;
using UnityEngine.UI;

class TeamListItemRender : ItemRender
{
    Text txt_mem_cnt;
    Text txt_team_id;
    Text txt_team_name;
    Text txt_leader_name;
    GameObject btn_join;
    Image head_icon;
    Text txt_duan_wei;
    toc_team_list.p_team m_data;

    public override void Awake()
    {
        txt_mem_cnt = transform.Find("txt_mem_cnt").GetComponent<Text>();
        txt_team_id = transform.Find("txt_team_id").GetComponent<Text>();
        txt_team_id.gameObject.SetActive(false);
        txt_team_name = transform.Find("txt_team_name").GetComponent<Text>();
        btn_join = transform.Find("btn_join").gameObject;
        head_icon = transform.Find("head_icon").GetComponent<Image>();
        txt_leader_name = transform.Find("txt_leader_name").GetComponent<Text>();
        txt_duan_wei = transform.Find("txt_duan_wei").GetComponent<Text>();
    }

    protected override void OnSetData(object data)
    {
        m_data = (toc_team_list.p_team)data;
        toc_team_list.p_team team = data as toc_team_list.p_team;
        // The capacity of 5 is fixed in the text and not taken from the data.
        txt_mem_cnt.text = string.Format("{0}/5", team.cnt);
        txt_team_name.text = team.team_name;
        txt_leader_name.text = team.leader_name;
        txt_duan_wei.text = "";
        // verify_join selects the label: 1 and 3 give fixed texts, 2 shows the score title whose
        // id is verify_range, and any other value leaves the label empty.
        if (m_data.verify_join == 1)
        {
            txt_duan_wei.text = "Verify-waived";
        }
        else if (m_data.verify_join == 2)
        {
            TDScoreTitle title = ConfigManager.GetConfig<ConfigScoreTitle>().GetLine(team.verify_range);
            // A verify_range with no matching config line also leaves the label empty.
            if (title != null)
            {
                txt_duan_wei.text = title.Name;
            }
        }
        else if (m_data.verify_join == 3)
        {
            txt_duan_wei.text = "Verify to join";
        }

        UGUIClickHandler.Get(btn_join).RemoveAllHandlers();
        UGUIClickHandler.Get(btn_join).AddPointerClick(click);
        UGUIClickHandler.Get(gameObject).RemoveAllHandlers();
        UGUIClickHandler.Get(gameObject).AddPointerClick(OnItemClick);
    }

    void click(GameObject target, UnityEngine.EventSystems.PointerEventData eventData)
    {
        // Depends on PanelTeamList.Instance having been set by the list panel's constructor.
        if (!PanelTeamList.Instance.canApplyThisTeam(m_data.team_id))
        {
            TipsManager.Instance.ShowTips("You are tapping too fast. Try later");
            return;
        }
        // The time is recorded before sending, so a second tap within CD_APPLY is refused even if
        // no reply has come back yet.
        PanelTeamList.Instance.addApplyClickTime(m_data.team_id);
        TeamModel.send_team_apply(m_data.team_id);
    }

    void ShowDetail()
    {
        PanelTeamList.Instance.showTeamDetail(m_data.team_id);
    }

    void OnItemClick(GameObject target, UnityEngine.EventSystems.PointerEventData eventData)
    {
        ShowDetail();
    }
}
