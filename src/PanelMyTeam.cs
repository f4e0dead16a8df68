/*
 * Shows the player's team tab. When the player is in a team, it shows the member grid and a battle
 * button for the captain only; otherwise it shows a no-team placeholder. A team chat view is
 * embedded in the tab. The content is redrawn on show and whenever "ui_team_info_change" fires;
 * that listener is added in InitEvent and removed in OnDestroy. Member rows are drawn by
 * Pro_TeamMemRender, which builds its context menu from TeamMemberPopMenu.
 */
using Debug = UnityEngine.Debug;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

internal class PanelMyTeam : BasePanel
{
	/// <summary>
	/// Pro_TeamMemRender.onSelect matches on these Name strings, so renaming one silently disables
	/// its action; only the Label is shown to the player.
	/// </summary>
	public static PopMenuItem[] TeamMemberPopMenu = new PopMenuItem[]
	{
		new PopMenuItem
		{
			Name = "KICK",
			Label = "Kick"
		},
		new PopMenuItem
		{
			Name = "ADDFRIEND",
			Label = "Add as a friend"
		},
		new PopMenuItem
		{
			Name = "LOOKUP",
			Label = "View Info"
		},
		new PopMenuItem
		{
			Name = "PRIVATE",
			Label = "PM"
		},
		new PopMenuItem
		{
			Name = "BLACK",
			Label = "Block"
		}
	};

	public PanelMyTeam()
	{
		this.SetPanelPrefabPath("root/center/myTeam");
	}

	public override void Init()
	{
		this.m_memGrid = this.m_tran.Find("team/ScrollDataGrid/content").gameObject.AddComponent<DataGrid>();
		this.m_memGrid.SetItemRender(this.m_tran.Find("team/ScrollDataGrid/content/render").gameObject, typeof(TeamItems.Pro_TeamMemRender));
		this.m_panelTeamChat = base.AddView<PanelTeamChat>();
		this.team = this.m_tran.Find("team").gameObject;
		this.noTeam = this.m_tran.Find("noTeam").gameObject;
		this.btn_invite = this.m_tran.Find("team/btn_invite").gameObject;
		this.btn_leave = this.m_tran.Find("team/btn_leave").gameObject;
		this.btn_battle = this.m_tran.Find("team/btn_battle").gameObject;
	}

	public override void InitEvent()
	{
		GameDispatcher.AddEventListener("ui_team_info_change", new EventCallback(this.teamInfoChange));
		ClickListener.Get(this.btn_invite).AddClick(delegate(GameObject target, PointerEventData eventData)
		{
			this.invite();
		});
		ClickListener.Get(this.btn_leave).AddClick(delegate(GameObject target, PointerEventData eventData)
		{
			this.leave();
		});
		ClickListener.Get(this.btn_battle).AddClick(delegate(GameObject target, PointerEventData eventData)
		{
			this.battle();
		});
	}

	private void invite()
	{
		// Closes the team hall before opening the friend panel to pick someone to invite.
		PanelTeamHall.close();
		UIManager.ShowPanel<PanelFriend>(null, true);
	}

	private void leave()
	{
		TeamModel.LeaveTeam();
	}

	private void battle()
	{
		// The battle button only closes the team hall.
		PanelTeamHall.close();
	}

	public override void OnShow()
	{
		this.refreshMember();
		this.setBtns();
		base.ShowView(this.m_panelTeamChat, null, false);
	}

	private void teamInfoChange()
	{
		this.refreshMember();
		this.setBtns();
	}

	private void refreshMember()
	{
		if (TeamModel.EnteredTeam())
		{
			this.team.SetActive(true);
			this.noTeam.SetActive(false);
			// The grid is bound to the current team's players. Outside a team, the grid data is
			// left as it was and only hidden.
			this.m_memGrid.Data = TeamModel.GetCurrentTeam().players;
		}
		else
		{
			this.team.SetActive(false);
			this.noTeam.SetActive(true);
		}
	}

	private void setBtns()
	{
		// Only the captain sees the battle button; invite and leave stay visible for every member.
		if (TeamModel.getIsSelfCaptain())
		{
			this.btn_battle.SetActive(true);
		}
		else
		{
			this.btn_battle.SetActive(false);
		}
	}

	public override void OnHide()
	{
		// Hides the chat view that OnShow displays.
		this.m_panelTeamChat.HidePanel();
	}

	public override void OnBack()
	{
	}

	public override void OnDestroy()
	{
		GameDispatcher.RemoveEventListener("ui_team_info_change", new EventCallback(this.teamInfoChange));
	}

	public override void Update()
	{
	}

	private DataGrid m_memGrid;

	private GameObject team;

	private GameObject noTeam;

	private GameObject btn_invite;

	private GameObject btn_leave;

	private GameObject btn_battle;

	private PanelTeamChat m_panelTeamChat;
}
