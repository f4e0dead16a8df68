/*
 * Shows the members of a single team in a popup grid. OnShow takes the team id from the first
 * panel parameter, hides the grid and asks the server for that team's member list.
 * Toc_team_member_list takes the reply, fills the grid with its members and shows it again.
 * Clicking the mask closes the panel.
 */
using UnityEngine.UI;
using UnityEngine;
using DG.Tweening;

class PanelTeamDetail : BasePanel
{
    DataGrid m_memGrid;


    public PanelTeamDetail()
    {
        SetPanelPrefabPath("show_team_list");
    }

    public override void Init()
    {
        m_memGrid = m_tran.Find("ScrollDataGrid/content").gameObject.AddComponent<DataGrid>();
        m_memGrid.SetItemRender(m_tran.Find("ScrollDataGrid/content/render").gameObject , typeof(TeamItems.PanelTeamInfo_TeamMemberRender));
    }

    public override void InitEvent()
    {
        UGUIClickHandler.Get(m_tran.Find("mask").gameObject).AddPointerClick(delegate (GameObject target, UnityEngine.EventSystems.PointerEventData eventData)
        {
            HidePanel();
        });
       
    }

    public override void OnShow()
    {
        
        if (m_params == null || m_params.Length == 0)
        {
            return;
        }
        // m_params[0] must be a boxed int, because an unbox cast to int fails on any other type;
        // PanelTeamList.showTeamDetail passes the team id this way.
        int pid = (int)m_params[0];
        // The grid stays hidden until the member list arrives, so rows left over from the
        // previously shown team are not visible while the request is pending.
        m_memGrid.gameObject.SetActive(false);
        TeamModel.send_team_member_list(pid);


    }

    private void Toc_team_member_list(toc_team_member_list proto)
    {
        // Guards against a reply that arrives before Init has created the grid.
        if ( m_memGrid == null)
        {
            return;
        }
        m_memGrid.gameObject.SetActive(true);
        m_memGrid.Data = proto.members;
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
