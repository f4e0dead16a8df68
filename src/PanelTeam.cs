/*
 * Team panel that lists members in a DataGrid rendered with ItemRenderTeam. UpdateView builds one
 * entry per team member from TeamModel, or a single entry for the local player when not in a team.
 * It then sets the title and shows the PvE, PvP and Invite buttons only to the leader. Close
 * leaves the team, asking for confirmation first when the player is in one.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class PanelTeam : BasePanel
{
    private Text m_txtTitle;
    private Button m_btnClose;
    private Button m_btnInvite;

    private Button m_btnPve;
    private Button m_btnPvp;

    private Toggle m_toggleAllIn;
    private DataGrid m_dataGrid;

    public PanelTeam()
    {
        SetPanelPrefabPath("UI/Main/PanelTeam");
        AddPreLoadRes("UI/Main/PanelTeam", EResType.UI);
    }

    public override void Init()
    {
        m_txtTitle = m_tran.Find("txtTitle").GetComponent<Text>();
        m_btnClose = m_tran.Find("btnClose").GetComponent<Button>();
        m_btnInvite = m_tran.Find("btnInvite").GetComponent<Button>();
        // UpdateView later shows or hides it by leadership.
        m_btnInvite.gameObject.TrySetActive(true);

        m_btnPve = m_tran.Find("btnPVE").GetComponent<Button>();
        m_btnPvp = m_tran.Find("btnPVP").GetComponent<Button>();
        m_toggleAllIn = m_tran.Find("toggleAllIn").GetComponent<Toggle>();
        
        // The grid lives on the scroll content and clones the child named item for each entry.
        m_dataGrid = m_tran.Find("ScrollDataGrid/content").gameObject.AddComponent<DataGrid>();
        m_dataGrid.SetItemRender(m_tran.Find("ScrollDataGrid/content/item").gameObject, typeof(ItemRenderTeam));
    }

    public override void InitEvent()
    {
        UIEventListener.Get(m_btnInvite.gameObject).onClick += (target, eventData) =>
        {
            UIManager.PopPanel<PanelInvite>();
        };
        UIEventListener.Get(m_btnClose.gameObject).onClick += OnBtnCloseClick;
        UIEventListener.Get(m_btnPve.gameObject).onClick += (target, eventData) =>
        {
            UIManager.PopPanel<PanelDifficulty>();
        };
        UIEventListener.Get(m_btnPvp.gameObject).onClick += (target, eventData) =>
        {
            UIManager.PopPanel<PanelPvPMode>();
            
        };
    }

    private void OnBtnCloseClick(GameObject target, PointerEventData eventData)
    {
        // LeaveTeam is also called when not in a team; only then is the confirmation skipped.
        if (TeamModel.EnteredTeam())
        {
            UIManager.ShowTipPanel("Confirm to leave the team?", delegate ()
            {
                TeamModel.LeaveTeam();
                HidePanel();
            });
        }
        else
        {
            TeamModel.LeaveTeam();
            HidePanel();
        }
    }

    public override void OnShow()
    {
        UpdateView();        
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

    //更新界面
    private void UpdateView()
    {
        bool temp = true;
        ItemRenderTeamInfo[] itemRenderData;
        if (TeamModel.EnteredTeam())
        {
            // temp is true when the local player leads the team, and it stays true when not in a
            // team.
            temp = PlayerSystem.roleId == TeamModel.GetCurrentTeam().leader;

            itemRenderData = new ItemRenderTeamInfo[TeamModel.GetCurrentTeam().players.Length];
            for (int i = 0; i < itemRenderData.Length; i++)
            {
                p_team_player_info propertyInfo = TeamModel.GetCurrentTeam().players[i];
                // selfIsLeader copies temp into every entry, so each row knows whether the viewer
                // is the leader.
                var iteminfo = new ItemRenderTeamInfo
                {
                    head = propertyInfo.icon,
                    honor = propertyInfo.honor,
                    playerId = propertyInfo.id,
                    isSelf = RoleDataManager.roleID == propertyInfo.id,
                    isLeader = propertyInfo.id == TeamModel.GetCurrentTeam().leader,
                    selfIsLeader = temp,
                    name = propertyInfo.name,
                    nick = propertyInfo.nick_name,
                    sex = propertyInfo.sex,
                };
                itemRenderData[i] = iteminfo;
            }
        }
        else
        {
            // Not in a team: the local player is shown alone, as leader.
            itemRenderData = new ItemRenderTeamInfo[]
            {
                new ItemRenderTeamInfo()
                {
                    head = RoleDataManager.currentPlayerInfo.icon,
                    honor = RoleDataManager.currentPlayerInfo.honor,
                    playerId = RoleDataManager.roleID,
                    isSelf = true,
                    isLeader = true,
                    selfIsLeader = true,
                    name = RoleDataManager.currentPlayerInfo.name,
                    nick = RoleDataManager.currentPlayerInfo.nick_name,
                    sex = RoleDataManager.currentPlayerInfo.sex,
                }
            };
        }
        
        m_dataGrid.Data = itemRenderData;
        // Falls back to the player's own name if no entry is marked as leader.
        string leaderName = RoleDataManager.currentPlayerInfo.name;
        for (int i = 0; i < itemRenderData.Length; i++)
        {
            if (itemRenderData[i].isLeader)
            {
                leaderName = itemRenderData[i].name;
                break;
            }
        }
        // For example, a three-member team gives "<leader>s team (3/4)".
        m_txtTitle.text = string.Format("{0}s team ({1}/4)", leaderName, m_dataGrid.Data.Length);

        m_btnPve.gameObject.TrySetActive(temp);
        m_btnPvp.gameObject.TrySetActive(temp);
        m_btnInvite.gameObject.TrySetActive(temp);      
    }

    private void Toc_team_info(toc_team_info data)
    {
        // Rebuilds the whole view from TeamModel; the message argument is not read.
        UpdateView();
    }
}
