/*
 * Shows a list of recommended tutors or apprentices and lets the player look up another player by
 * ID or name. OnShow picks the mode from its first parameter and fills the grid at once from the
 * static cached list for that mode. It then asks the server for a fresh list, and the static Toc_
 * handlers rebuild those caches and call UpdateView again if the panel is open. The static lists
 * outlive the panel, so reopening it shows the last received list until the new reply lands.
 * m_isItemClickLookUp decides whether a career-data reply opens a career view or loads the viewed
 * player into both lists.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class PanelMasterRecommend : BasePanel
{
	#region 界面组件变量
	private RectTransform m_rectTransInput = null;

	private InputField			m_inputTxt			= null;
	private Text m_recommendText = null;
	private Text m_titleText = null;

	private Transform			m_tranListContent	= null;
	private DataGrid			m_datagrid			= null;
	/// <summary>
	/// True when the next career-data reply should open the career view; SetItemClickLookUp sets it
	/// and every search clears it.
	/// </summary>
	private bool				m_isItemClickLookUp = false;
	/// <summary>
	/// Mode for title texts, list choice and server request; when OnShow gets no parameter, the
	/// value from the previous show is kept.
	/// </summary>
	private bool				m_isMaster			= true;
	/// <summary>
	/// Static caches filled by the Toc_ handlers and read by UpdateView, so they are shared by
	/// every instance of the panel.
	/// </summary>
	private static List<Master_Apply_Info> recom_master_list		= new List<Master_Apply_Info>();
	private static List<Master_Apply_Info> recom_apprentice_list	= new List<Master_Apply_Info>();

	#endregion	
	
	#region 系统函数
	public PanelMasterRecommend()
	{
		SetPanelPrefabPath("UI/Master/PanelMasterRecommend");
		
		AddPreLoadRes("UI/Master/PanelMasterRecommend", EResType.UI);
		AddPreLoadRes("Atlas/Common2", EResType.Atlas);
	}
	
	public override void Init()
	{
		m_recommendText = m_tran.Find("RecommendText").GetComponent<Text>();
		m_titleText = m_tran.Find("Text").GetComponent<Text>();
		m_tranListContent	= m_tran.Find("ScrollRect/content");
		// The grid is added at runtime and draws ItemMasterRecommend rows from the line template.
		m_datagrid			= m_tranListContent.gameObject.AddComponent<DataGrid>();
		m_datagrid.SetItemRender(m_tran.Find("ScrollRect/line").gameObject, typeof(ItemMasterRecommend));
		m_datagrid.autoSelectFirst  = true;
		m_datagrid.useLoopItems		= true;
		m_inputTxt					= m_tran.Find("InputField").GetComponent< InputField >();
		m_inputTxt.gameObject.AddComponent< InputFieldFix >();
	}
	
	public override void InitEvent()
	{
		 
		UGUIClickHandler.Get(m_tran.Find("btnClose"), "WeakChoose").AddListener( (target, eventData)=>{ HidePanel(); } );
 
		UGUIClickHandler.Get(m_tran.Find("btnGoToLook")).AddListener(
		(target, eventData)=>{
		HidePanel();	
		UIManager.ShowPanel<PanelFriend>(null,true);
		}	 
		);
		UGUIClickHandler.Get(m_tran.Find("btnSearch")).AddListener( OnClickSearch );
		UGUIClickHandler.Get(m_tran.Find("InputField")).AddListener( OnClickInput );
	}
	
	public override void OnShow()
	{
		if(HasParams(1))
		{
			m_isMaster = (bool)m_params[0];
		}
		// Texts and cached rows are set before the request goes out, so the panel is filled while
		// the reply is pending.
		HandleRecommendText();
		UpdateView();

		// The reply arrives later through the matching Toc_ handler, which refreshes this view if
		// the panel is still open.
		if(m_isMaster)
		{
			MasterManager.Send_tos_master_recom_master_list();
		}
		else
		{
			MasterManager.Send_tos_master_recom_apprentice_list();
		}
		
	}
	
	private void UpdateView()
	{
		if(m_isMaster)
		{
			FlushApplyList(recom_master_list);
		}
		else
		{
			FlushApplyList(recom_apprentice_list);
		}
	}
	
	private void FlushApplyList(List<Master_Apply_Info> dataList)
	{
		// The list is converted to an array for the grid, and an empty list gives an empty array.
		// The first row is selected only when there is at least one.
		if(dataList.Count!=0)
		{
			m_datagrid.Data = dataList.ToArray();
		}
		else
		{
			m_datagrid.Data = new object[0];
		}

		if(m_datagrid.Data.Length !=0 )
		{
			m_datagrid.Select(0);
		}
	}

	#region 设置与获取
	public void SetItemClickLookUp()
	{
		m_isItemClickLookUp = true;
	}
	public bool GetItemClickLookUp()
	{
		return m_isItemClickLookUp;
	}
	#endregion	
	
	public override void OnDestroy()
	{
		UGUIClickHandler.Get(m_tran.Find("InputField")).RemoveListener( OnClickInput );
	}
	
	public override void OnBack()
	{}

	public override void OnHide()
	{}

	public override void Update()
	{}
	#endregion

	#region 界面事件
	private void OnClickSearch(GameObject target, PointerEventData eventData)
	{
		// Clearing the flag makes the resulting career-data reply load the found player into the
		// lists instead of opening the career view.
		m_isItemClickLookUp = false;

		string strNickName = m_inputTxt.text;
		long playerId = 0;
		// Text that parses fully as a 64-bit integer is treated as a player ID, anything else as a
		// name: "10023" looks up ID 10023, while "Tom" or an empty box looks up by name.
		if(Int64.TryParse(strNickName, out playerId))
		{
			FriendModel.GetViewPlayerById(playerId);
		}
		else
		{
			FriendModel.GetViewPlayerByName(strNickName);
		}
	}

	// 改变输入框的位置
	void OnClickInput(GameObject target, PointerEventData eventData)
	{
		// The body runs once per panel: after the caret transform is found and re-anchored to its
		// center, the cached reference skips this block. If the caret is not found, the field
		// stays null and the lookup repeats on the next click.
		if (m_rectTransInput == null)
		{
			if (m_tran == null)
			{
				return;
			}
			m_rectTransInput = m_tran.Find ("InputField/InputField Input Caret") as RectTransform;
			Vector2 anchor = new Vector2(0.5f, 0.5f);
			if (m_rectTransInput == null)
			{
				return;
			}

			m_rectTransInput.anchorMin = anchor;
			m_rectTransInput.anchorMax = anchor;
			Vector2 pos = m_rectTransInput.anchoredPosition;
			m_rectTransInput.anchoredPosition = pos;
		}
	}
	#endregion
	#region 内部函数
	void HandleRecommendText()
	{
		m_recommendText.text = m_isMaster ? "Recommended Tutor" : "Recommended Apprentice";
		m_titleText.text = m_isMaster ? "Find Tutor" : "Recruit Apprentice";
	}
	#endregion
	
	#region 网络消息处理
	//------------------------------------------------------------------
	// 收到服务器发来推荐师傅列表
	private static void Toc_master_recom_master_list(toc_master_recom_master_list data)
	{
		// Clearing first makes each reply replace the cache fully; entries from this list are
		// flagged m_isMaster.
		recom_master_list.Clear();
		p_master_player_data[] list = data.list;
		for(int i=0; i<list.Length; i++)
		{
			Master_Apply_Info item = new Master_Apply_Info();
			item.m_isMaster = true;
			item.m_applyInfo = list[i];
			recom_master_list.Add(item);
		}

		// When the panel is closed the cache is only stored and is shown at the next OnShow.
		if(UIManager.IsOpen<PanelMasterRecommend>())
		{
			UIManager.GetPanel<PanelMasterRecommend>().UpdateView();
		}
	}

	// 收到服务器发来推荐徒弟列表
	private static void Toc_master_recom_apprentice_list(toc_master_recom_apprentice_list data)
	{
		// Same rebuild as the master list, but m_isMaster is left unset on these entries.
		recom_apprentice_list.Clear();
		p_master_player_data[] list = data.list;
		for(int i=0; i<list.Length; i++)
		{
			Master_Apply_Info item = new Master_Apply_Info();
			item.m_applyInfo = list[i];
			recom_apprentice_list.Add(item);
		}

		if(UIManager.IsOpen<PanelMasterRecommend>())
		{
			UIManager.GetPanel<PanelMasterRecommend>().UpdateView();
		}
	}

	private static void Toc_player_view_career_data(toc_player_view_career_data data)
	{
		// The reply is used only while this panel is open; otherwise it is ignored here.
		if(UIManager.IsOpen< PanelMasterRecommend >())
		{
			if(UIManager.GetPanel<PanelMasterRecommend>().GetItemClickLookUp())
			{
				// 聊天缩小界面会挡住预览界面，所以暂时关掉该界面
				if(UIManager.IsOpen<PanelChatSmall>())
				{
					UIManager.HidePanel<PanelChatSmall>();
				}
				// The career data is passed as the only parameter of the career info panel.
				UIManager.PopPanel< PanelCareerInfo >( new object[]{data} , false,null);
			}
			else
			{
				// 清除对应的master和apprentice
				recom_master_list.Clear();
				// Both lists are emptied and get the same single entry, so the found player
				// appears in whichever mode is showing.
				recom_apprentice_list.Clear();
				// Builds one entry from the viewed player's fields, with graduate set to true,
				// fixed context text, and last_offline_time set to the timestamp of
				// TimeUtil.GetTodayTime(0,0,0) plus 1440 minutes.
				p_master_player_data[] list = new p_master_player_data[1];
				list[0] = new p_master_player_data()
				{
					id = data.player_id,
					name = data.name,
					sex = data.sex,
					icon = data.icon,
					level = data.level,
					graduate = true,
					last_offline_time = TimeUtil.GetTimeStamp(TimeUtil.GetTodayTime(0,0,0).AddMinutes(1440)),
					context = "Text content"
				};
				for(int i=0; i<list.Length; i++)
				{
					Master_Apply_Info item = new Master_Apply_Info();
					// Like server master entries, the copy placed in the master list is flagged
					// m_isMaster.
					item.m_isMaster = true;
					item.m_applyInfo = list[i];
					recom_master_list.Add(item);
				}

				for(int i=0; i<list.Length; i++)
				{
					Master_Apply_Info item = new Master_Apply_Info();
					item.m_applyInfo = list[i];
					recom_apprentice_list.Add(item);
				}

				if(UIManager.IsOpen<PanelMasterRecommend>())
				{
					UIManager.GetPanel<PanelMasterRecommend>().UpdateView();
				}
			}
		}
	}
	#endregion
}
