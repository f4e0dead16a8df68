/*
 * Shows the mentoring quest list and the reward of one group quest. UpdateView writes default
 * titles, then showFrameList asks MasterManager for the quest IDs, keeps the last one as the group
 * quest in m_group_last_missionID and puts the rest into the grid. showTitleAndRewards then reads
 * that ID, so the two calls must stay in this order. The claim button requests the group quest's
 * reward, and the reward reply shows the items outside battle and closes the panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using GameConfig = global::졶.PlayerMissionData;

public class PanelMasterTask : BasePanel
{

	#region 界面组件变量
	private Transform		m_tranListContent = null;
	private DataGrid		m_dataGrid = null;
	private GameObject		m_item = null;
	private Text			m_bigTitle = null;
	private Text			m_groupTitle = null;
	/// <summary>
	/// Four fixed reward slots (item1 to item4), matched by index to the reward item list and to
	/// m_itemCfgs.
	/// </summary>
	private GameObject[]	m_reward_list;
	private GameObject		m_reward_btn;

	#endregion

	#region 私有变量
	/// <summary>
	/// Group quest ID written by SortMissionCanGain, set to 0 when the quest list is empty.
	/// </summary>
	private int				m_group_last_missionID = 1;
	#endregion

	#region 公有成员变量
	/// <summary>
	/// Item config per reward slot, written by SetRewardItemList and read by the slot tooltips; a
	/// null entry gives no tooltip.
	/// </summary>
	public ConfigItemLine[] m_itemCfgs = new ConfigItemLine[4];
	#endregion

	#region 系统函数

	
	public PanelMasterTask()
	{
		SetPanelPrefabPath( "UI/Master/PanelMasterTask" );

		AddPreLoadRes( "UI/Master/PanelMasterTask", EResType.UI );
		AddPreLoadRes( "Atlas/Common2", EResType.Atlas );
	}
	
	public override void Init()
	{
		m_bigTitle				= m_tran.Find("all_title/bigTitle/Text").GetComponent< Text >();
		m_groupTitle			= m_tran.Find("all_title/groupTitle/content").GetComponent< Text >();
		m_tranListContent		= m_tran.Find("frame_corps_list/ScrollDataGrid/content");
		m_dataGrid				= m_tranListContent.gameObject.AddComponent< DataGrid >();
		m_dataGrid.autoSelectFirst  = true;
		m_dataGrid.useLoopItems		= true;
		//如果没有设置的话
		if(m_dataGrid == null)
		{
			m_dataGrid				= m_tran.Find("frame_corps_list/ScrollDataGrid/content").gameObject.AddComponent< DataGrid >();
		}
		m_item = m_tran.Find("frame_corps_list/ScrollDataGrid/missionitem").gameObject;
		// The template row is hidden; the grid builds visible rows from it.
		m_item.TrySetActive(false);
		m_dataGrid.SetItemRender(m_item,typeof(ItemMasterTask));
		m_reward_list	= new GameObject[4];
		for(int i = 0; i < m_reward_list.Length; ++i)
		{
			m_reward_list[i]	= m_tran.Find("task_reward/item_list/item" + (i + 1)).gameObject;
		}
		m_reward_btn			= m_tran.Find("task_reward/btn_get_reward").gameObject;
	}
	
	public override void InitEvent()
	{
 		#region close
		UGUIClickHandler.Get(m_tran.Find("btnClose"), "WeakChoose").AddListener(
		(target, eventData)=>{ HidePanel(); } );
		#endregion
		UGUIClickHandler.Get(m_reward_btn).AddListener(OnClickGainReward);

		// The whole view is rebuilt whenever this event fires.
		AddEventListener( "proxy_daily_mission_data_updated", UpdateView );

		// 物品小提示
		MiniTipsManager.get(m_reward_list[0]).miniTipsDataFunc = go =>
		{
			// Each tooltip reads m_itemCfgs when it is shown, so it reflects the latest
			// SetRewardItemList call for that slot.
			if (m_itemCfgs[0] == null)
			{
				return null;
			}

			return new MiniTipsData(){ name = m_itemCfgs[0].DispName, dec = m_itemCfgs[0].Desc };
		};
		MiniTipsManager.get(m_reward_list[1]).miniTipsDataFunc = go =>
		{
			if (m_itemCfgs[1] == null)
			{
				return null;
			}

			return new MiniTipsData() { name = m_itemCfgs[1].DispName, dec = m_itemCfgs[1].Desc };
		};
		MiniTipsManager.get(m_reward_list[2]).miniTipsDataFunc = go =>
		{
			if (m_itemCfgs[2] == null)
			{
				return null;
			}

			return new MiniTipsData() { name = m_itemCfgs[2].DispName, dec = m_itemCfgs[2].Desc };
		};
		MiniTipsManager.get(m_reward_list[3]).miniTipsDataFunc = go =>
		{
			if (m_itemCfgs[3] == null)
			{
				return null;
			}

			return new MiniTipsData() { name = m_itemCfgs[3].DispName, dec = m_itemCfgs[3].Desc };
		};
	}

	/// <summary>
	/// 点击领取奖励
	/// </summary>
	void OnClickGainReward(GameObject target, PointerEventData eventData)
	{
		// Always asks for the group quest's reward, the one whose claim button showTitleAndRewards
		// shows.
		GameConfig.getMissionReward(m_group_last_missionID);
	}

	void Toc_player_get_mission_reward(toc_player_get_mission_reward data)
	{
		// The reward line is found from the mission ID in the reply; the panel closes in every
		// case, even when no reward line is found.
		int missionID		= data.mission_id;
		string reward_ID	= GameConfig.singleton.GetMissionRewardId(missionID);
		ConfigRewardLine item	= ConfigManager.GetConfig< ConfigReward >().GetLine(reward_ID);
		if(item != null)
		{
			if(!UIManager.IsBattle())
			{
				PanelRewardItemTipsWithEffect.DoShow(item.ItemList);
			}
		}
		HidePanel();
	}
	public override void OnShow()
	{
		UpdateView();
	}

	public void UpdateView()
	{
		// These defaults stay on screen when showTitleAndRewards finds no group quest.
		m_groupTitle.text	= "Congratulations, you have finished all quests. Cheer on!";
		m_bigTitle.text		= "Keep fighting.";
		showFrameList();
		showTitleAndRewards();
	}

	private void showTitleAndRewards()
	{
		//隐藏掉领取按扭和所有的该显示的奖励icon
		for( int i = 0; i < m_reward_list.Length; ++i)
		{
			ExtendFuncHelper.TrySetActive(m_reward_list[i], false);
		}
		ExtendFuncHelper.TrySetActive(m_reward_btn			, false);

		//需要根据当前要显示到现有的几个任务ID的标题
		SyncMission item	= GameConfig.singleton.GetMission(m_group_last_missionID);
		// With no group quest (for example ID 0 after an empty list), the default titles stay and
		// no reward is shown.
		if(item == null)
		{
			return;
		}

		//主标题
		m_groupTitle.text	= GameConfig.singleton.GetMissionDesc(m_group_last_missionID);
		//小标题
		m_bigTitle.text		= GameConfig.singleton.GetMissionBigTitle(m_group_last_missionID);

		//隐藏掉领取按扭和所有的该显示的奖励icon
		for( int i = 0; i < m_reward_list.Length; ++i)
		{
			ExtendFuncHelper.TrySetActive(m_reward_list[i], false);
		}
		ExtendFuncHelper.TrySetActive(m_reward_btn			, false);
		//奖励
		string rewards_id = GameConfig.singleton.GetMissionRewardId(m_group_last_missionID);
		if(rewards_id != null)
		{
			ConfigRewardLine item_rewards	= ConfigManager.GetConfig< ConfigReward > ().GetLine (rewards_id);
			if(item_rewards != null)
			{
				SetRewardItemList(item_rewards.ItemList);
			}
		}

		//如果任务完成，则显示领取按扭
		if(item.m_status == SyncMission.MISSION_STATE.DONE)
		{
			ExtendFuncHelper.TrySetActive(m_reward_btn, true);
		}
	}

	private void SetRewardItemList(ItemInfo[] list)
	{
		// Slot i always shows reward i, and skipped items leave their slot hidden without moving
		// later items: rewards of gold, corps contribution and exp with no corps show slots 1 and
		// 3.
		for(int i = 0; i < list.Length; ++i)
		{
			ConfigItemLine line	= ItemDataManager.GetItem(list[i].ID);
			if(line == null)
			{
				continue;
			}

			// Corps items leave their slot hidden when the player has no corps.
			if( line.Type == EItemType.CORPS && !CorpsDataManager.IsJoinCorps() )
			{
				continue;	// 没有军团不显示军团贡献
			}

			// Written before the slot is shown, so the tooltip of a visible slot has a config.
			m_itemCfgs[i] = line;

			ExtendFuncHelper.TrySetActive(m_reward_list[i], true);

			Image icon		= m_reward_list[i].transform.Find("icon").GetComponent<Image>();
			Text num		= m_reward_list[i].transform.Find("num").GetComponent<Text>();
			Text desc		= m_reward_list[i].transform.Find("desc").GetComponent<Text>();

			icon.SetSprite(ResourceManager.LoadIcon(line.Icon), line.SubType);
			icon.SetNativeSize();

			// One item ID gets an 80x51 icon and all others 75x75; both replace the size from
			// SetNativeSize.
			if(line.ID == 5004)
			{
				//军团贡献图标单独设置大小
				icon.rectTransform.sizeDelta = new Vector2(80, 51);
			}
			else
			{
				icon.rectTransform.sizeDelta = new Vector2(75, 75);
			}
			num.text		= string.Format("{0}", list[i].cnt.ToString ());
			desc.text		= string.Format("{0}", line.DispName);
		}
	}

	private void showFrameList()
	{
		List<int> dailyMissionList = SortMissionCanGain();
		// The grid takes object[], so the ints are boxed one by one.
		object[] data	= new object[dailyMissionList.Count];
		for(int i = 0; i < dailyMissionList.Count; ++i)
		{
			data[i]	= dailyMissionList[i];
		}
		m_dataGrid.Data	= data;
	}

	//从师徒任务表中找出当前可以显示的任务
	private List<int> SortMissionCanGain()
	{
		// flag stays true only when there are no masters and at least one apprentice; it is false
		// when the master list is not empty or both lists are empty.
		bool flag	= true;
		if(MasterManager.master_list.Length > 0)
		{
			flag	= false;
		}
		if(MasterManager.master_list.Length == 0 && MasterManager.apprentice_list.Length == 0)
		{
			flag	= false;
		}
		List<int> temp			= MasterManager.GetMentoringTaskList(flag);
		if(temp.Count == 0)
		{
			m_group_last_missionID	= 0;
			return new List<int>();
		}
		// Example: [3, 7, 9] makes 9 the group quest and the grid shows [3, 7]. Remove takes out
		// the first entry equal to that ID.
		int missionID			= temp[temp.Count - 1];
		m_group_last_missionID	= missionID;	//保存最后一个任务ID
		temp.Remove(missionID);

		return temp;
	}

	//对服务器传来的任务重新排序
	//已完成的选项放到最上边
	//未领取的在其次
	//已领取的最后
	private void SortList(List<int> dailyMissionList)
	{
		// Two passes with one write index i: the first swaps DONE missions to the front, the
		// second moves DOING or NONE missions right after them, and any other status ends up last.
		// The list is sorted in place.
		int i	= 0;
		for(int X = 0; X < dailyMissionList.Count; X++)
		{
			int tempId	= dailyMissionList[X];
			SyncMission tempTask	= GameConfig.singleton.GetMission(tempId);
			if(tempTask.m_status	== SyncMission.MISSION_STATE.DONE)
			{
				int tempnum				= dailyMissionList[i];
				dailyMissionList[i]		= tempId;
				dailyMissionList[X]	= tempnum;
				++i;
			}
		}

		for(int _=0;_<dailyMissionList.Count;_++)
		{
			int tempId	= dailyMissionList[_];
			SyncMission tempTask	= GameConfig.singleton.GetMission(tempId);
			if( tempTask.m_status	== SyncMission.MISSION_STATE.DOING 
				|| tempTask.m_status	== SyncMission.MISSION_STATE.NONE)
			{
				int tempnum				= dailyMissionList[i];
				dailyMissionList[i]		= tempId;
				dailyMissionList[_]	= tempnum;
				++i;
			}
		}
	}

	private void TimeFilter(List<int> temp, List<int> dailyMissionList)
	{
		// Keeps IDs that have both a config line and a synced mission and either no time window
		// (start and end both 0) or a current time inside [TakeStartTime, TakeEndTime], both ends
		// included.
		int now_time		= TimeUtil.GetNowTimeStamp();
		ConfigMission mapTaskConfig		= ConfigManager.GetConfig<ConfigMission>();
		//根据时间过滤
		for(int i=0;i<temp.Count;++i)
		{
			ConfigMissionLine task	= mapTaskConfig.GetLine(temp[i]);
			SyncMission syncItem	= (task != null) ? GameConfig.singleton.GetMission(task.ID) : null;

			if(task != null && syncItem != null)
			{
				if(task.TakeStartTime == 0 && task.TakeEndTime == 0 || now_time >= task.TakeStartTime && now_time <= task.TakeEndTime )
				{
					dailyMissionList.Add(task.ID);
				}
			}
		}
	}
	
	public override void OnDestroy()
	{
	}
	
	public override void OnBack()
	{}

	public override void OnHide()
	{}

	public override void Update()
	{}
	
	#endregion
}
