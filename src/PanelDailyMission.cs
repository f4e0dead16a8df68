/*
 * Lists daily missions in a DataGrid whose rows are ItemDailyMissionRender instances, each fed a
 * mission id. OnShow requests fresh mission data and redraws at once from what is held, and the
 * events registered in InitEvent redraw again later. A redraw time-filters the normal missions,
 * orders them by status and shows the supply count. Claiming a reward recomputes the bubble counts
 * and dispatches the same update event.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PanelDailyMission : BasePanel
{
	private DataGrid m_dataGrid;
	private Text m_txtSupply;
	private Image m_imgSupplyIcon;
	private Vector2 m_pos;

	public PanelDailyMission()
	{
		SetPanelPrefabPath("UI/Mission/PanelDailyMission");
		AddPreLoadRes("UI/Mission/PanelDailyMission", EResType.UI,0);
	}

	public override void Init()
	{
		m_dataGrid = m_tran.Find("ScrollView/content").gameObject.AddComponent<DataGrid>();
		m_dataGrid.SetItemRender(m_tran.Find("ScrollView/content/item"), typeof(ItemDailyMissionRender));
		m_dataGrid.useClickEvent = false;
		m_txtSupply = m_tran.Find("txtSupply").GetComponent<Text>();
		m_imgSupplyIcon = m_tran.Find("imgSupplyIcon").GetComponent<Image>();
		// Rest position for the bobbing in Update.
		m_pos = m_imgSupplyIcon.rectTransform.anchoredPosition;
	}

	public override void InitEvent()
	{
		UGUIClickHandler.Get(m_tran.Find("btnBack")).onClick = delegate (GameObject arg1, PointerEventData arg2) {
			UIManager.ShowPanel<PanelMain2>();
		};
		UGUIClickHandler.Get(m_tran.Find("btnOpen")).onClick = delegate (GameObject arg1, PointerEventData arg2) {
			// Uses one supply item when the depot holds at least one, and otherwise shows a tip.
			p_item supply = ItemDataManager.GetDepotItem((int)Global.EItemId.WARFARE_SUPPLY);
			if(supply != null && supply.item_cnt>0)
			{
				ItemDataManager.UseItem(supply);
			}
			else
			{
				TipsManager.Instance.ShowTips("No supply", default(Vector4), default(Vector2), 3, 1f);
			}
		};
		AddEventListener("proxy_daily_mission_data_updated", UpdateView);
        AddEventListener("ui_shop_item_data_update", UpdateView);
	}

	/// <summary>
	/// Builds grid data for a tab. "normal" orders the daily list by each mission's config Index,
	/// "events" keeps the list order, and any other string gives an empty grid. Time filtering and
	/// the status sort follow.
	/// </summary>
	void OnTabChange(string s)
	{
		List<int> dailyMissionList = new List<int>();
		List<int> temp = new List<int>();
		switch(s)
		{
			case "normal":								

				temp = 졶.PlayerMissionData.singleton.GetDailyMissionList();
				temp.Sort((int a, int b) =>
				{
					ConfigMission missionConfig = ConfigManager.GetConfig<ConfigMission>();
					return missionConfig.GetLine(a).Index - missionConfig.GetLine(b).Index;
				});
				break;

			case "events":

				temp = 졶.PlayerMissionData.singleton.GetDailyEventMissonList();
				break;
		}

		TimeFilter(temp, dailyMissionList);
		SortList(dailyMissionList);
        object[] data = new object[dailyMissionList.Count];
        for(int i = 0; i < data.Length; i++)
        {
            data[i] = dailyMissionList[i];
        }
		m_dataGrid.Data = data;

	}

	public override void OnShow()
	{
		//弹出任务界面时，最那新数据
        NetLayer.Send(new tos_player_mission_data());
        UpdateView();
	}

	void UpdateView()
	{
		// Always shows the normal tab.
		OnTabChange("normal");
		p_item supplyItem = ItemDataManager.GetDepotItem((int)Global.EItemId.WARFARE_SUPPLY);
		int count = supplyItem == null ? 0 : supplyItem.item_cnt;
		m_txtSupply.text = string.Format("You have {0} supplies", count);
	}

	/// <summary>
	/// Partitions the list in place in two passes: DONE missions go to the front, then DOING or
	/// ACCEPT ones, and the rest end up last. Order within a group is not kept. For example, [A
	/// doing, B done, C other, D done] becomes [B, D, C, A] after pass one and [B, D, A, C] after
	/// pass two.
	/// </summary>
	void SortList(List<int> dailyMissionList)
	{
		int doneIndex = 0;
		for(int i = 0; i < dailyMissionList.Count; i++)
		{
			int missionId = dailyMissionList[i];
			SyncMission mission = 졶.PlayerMissionData.singleton.GetMission(missionId);
			if(mission.m_status == SyncMission.MISSION_STATE.DONE)
			{
				int tempId = dailyMissionList[doneIndex];
				dailyMissionList[doneIndex] = missionId;
				dailyMissionList[i] = tempId;
				doneIndex++;
			}
		}
		for(int i = 0; i < dailyMissionList.Count; i++)
		{
			int missionId = dailyMissionList[i];
			SyncMission mission = 졶.PlayerMissionData.singleton.GetMission(missionId);
			if(mission.m_status == SyncMission.MISSION_STATE.DOING || mission.m_status == SyncMission.MISSION_STATE.ACCEPT)
			{
				int tempId = dailyMissionList[doneIndex];
				dailyMissionList[doneIndex] = missionId;
				dailyMissionList[i] = tempId;
				doneIndex++;
			}
		}
	}

	/// <summary>
	/// Keeps each id that has both a config line and a synced mission, and whose take window is
	/// unset (both times 0) or contains now, with inclusive bounds. Input order is kept.
	/// </summary>
	void TimeFilter(List<int> temp, List<int> dailyMissionList)
	{
		int nowTimeStamp = TimeUtil.GetNowTimeStamp();
		ConfigMission config = ConfigManager.GetConfig<ConfigMission>();
		for(int i = 0; i < temp.Count; i++)
		{
			ConfigMissionLine line = config.GetLine(temp[i]);
			SyncMission s_data = line != null? 졶.PlayerMissionData.singleton.GetMission(line.ID):null;
            if (line != null&&s_data!=null)
            {
                if((line.TakeStartTime == 0 && line.TakeEndTime == 0) ||
                (nowTimeStamp >= line.TakeStartTime && nowTimeStamp <= line.TakeEndTime))
                {
                    dailyMissionList.Add(line.ID);
                }
            }                        
		}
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
		//wave 宝箱
		if(m_imgSupplyIcon)
		{
			// Moves the icon up to 5 units above and below m_pos, one cycle about every 2.1
			// seconds.
			m_imgSupplyIcon.rectTransform.anchoredPosition = m_pos + new Vector2(0, Mathf.Sin(Time.time * 3) * 5);
		}
	}

	void Toc_player_get_mission_reward(toc_player_get_mission_reward data)
	{
        GameCore.BubbleManager.SetBubble("MissionNormal", CalculateBubbleCount(졶.PlayerMissionData.singleton.GetDailyMissionList()), false);
        GameCore.BubbleManager.SetBubble("MissionEvents", CalculateBubbleCount(졶.PlayerMissionData.singleton.GetDailyEventMissonList()), true);

        GameDispatcher.Dispatch("proxy_daily_mission_data_updated");
	}
	/// <summary>
	/// Counts the missions in DONE status.
	/// </summary>
	int CalculateBubbleCount(List<int> list)
	{
		int count = 0;
		int[] data = list.ToArray();
		for(int i = 0; i < data.Length; i++)
		{
			SyncMission mission = 졶.PlayerMissionData.singleton.GetMission(data[i]);
			if(mission.m_status == SyncMission.MISSION_STATE.DONE)
			{
				count++;
			}
		}
		return count;
	}
}
