/*
 * Keeps a scrolling list of team recruitment messages in step with TeamModel while its object is
 * enabled. Listeners are added in OnEnable and removed in OnDisable. A list event rebuilds every
 * item from TeamModel.RecruitList, while a new-recruit event appends a single item.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

internal class PanelRecruitMsg : MonoBehaviour
{
	private void Awake()
	{
		this.m_recruitMsgGrid = base.transform.Find("recruitMsgGrid/content").gameObject.AddComponent<MsgDisplayGrid>();
		this.m_recruitMsgGrid.SetItemRender(base.transform.Find("recruitMsgGrid/content/msg_tpl").gameObject, typeof(TeamItems.RecruitMsgListItem));
	}

	private void OnEnable()
	{
		GameDispatcher.AddEventListener<p_recruit>("ui_team_new_recruit", new EventCallback<p_recruit>(this.addNewMsgCallback));
		GameDispatcher.AddEventListener("ui_team_recruit_list", new EventCallback(this.refreshRecruit));
		// Rebuilds right away on enable, because list events sent while the object was disabled
		// were never received.
		this.refreshRecruit();
	}

	private void OnDisable()
	{
		GameDispatcher.RemoveEventListener<p_recruit>("ui_team_new_recruit", new EventCallback<p_recruit>(this.addNewMsgCallback));
		GameDispatcher.RemoveEventListener("ui_team_recruit_list", new EventCallback(this.refreshRecruit));
	}

	private void addNewMsgCallback(p_recruit data)
	{
		this.m_recruitMsgGrid.AddItem(data);
	}

	private void refreshRecruit()
	{
		List<p_recruit> recruitList = TeamModel.RecruitList;
		// A null list leaves the grid showing its previous items.
		if (recruitList == null)
		{
			return;
		}
		this.m_recruitMsgGrid.ReShowAllItems(recruitList.ToArray());
	}

	private MsgDisplayGrid m_recruitMsgGrid;
}
