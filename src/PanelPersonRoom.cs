/// <summary>
/// A Unity UI panel for a custom game room, driven by the room state in RoomModel.RoomInfo. It
/// shows the two sides' seats, the referee and spectator counts, and a list of friends or corps
/// members to invite. It also lets the room leader pick a rule category, a mode and a map, add
/// robots and start the game. Init finds the child objects and creates the DataGrids, InitEvent
/// wires the clicks and events, and OnShow rebuilds every view from RoomInfo; seats with an odd
/// room_pos belong to side 1 and even ones to side 2. The leader's choice runs through two grids:
/// model_1_grid holds three slots, the clicked slot fills model_2_grid with options, and the picked
/// option is written back into the slot before modeBtnClick sends it to the server.
/// </summary>
public class PanelPersonRoom : BasePanel
{
	private UnityEngine.GameObject guanZhongBtn;

	private UnityEngine.UI.Text guanZhongNum;

	private UnityEngine.GameObject addAi_1_Btn;

	private UnityEngine.GameObject model_2;

	private UnityEngine.GameObject startMatchBtn;

	/// <summary>
	/// Side 1 seat grid with five slots, where slot index = room_pos / 2 (pos 1 is slot 0, pos 9 is
	/// slot 4).
	/// </summary>
	private DataGrid memberContent;

	private UnityEngine.GameObject modeBtn;

	private UnityEngine.UI.Text modelTxt;

	private UnityEngine.GameObject caiPanBtn;

	private UnityEngine.Transform caiPanBtnArrow;

	private UnityEngine.UI.Text canPanNum;

	/// <summary>
	/// Side 2 seat grid with five slots, where slot index = room_pos / 2 - 1 (pos 2 is slot 0, pos
	/// 10 is slot 4).
	/// </summary>
	private DataGrid memberContent_2;

	private UnityEngine.GameObject addAi_2_Btn;

	private UnityEngine.GameObject model_1;

	/// <summary>
	/// OnShow rebuilds this in a fixed order: index 0 is the rule category (BonusTimeType), index 1
	/// is the mode (rule id) and index 2 is the map id. The handlers read ItemRenders[0], [1] and
	/// [2] by these positions, so the order must not change.
	/// </summary>
	private System.Collections.Generic.List<RoomModelData> model_1_data = new System.Collections.Generic.List<RoomModelData>();

	private UnityEngine.GameObject caiPanView;

	private DataGrid caiPanGrid;

	private DataGrid model_1_grid;

	/// <summary>
	/// Option list for the model_1_grid slot that was last clicked. It is refilled each time a slot
	/// is selected.
	/// </summary>
	private DataGrid model_2_grid;

	private DataGrid inviteGrid;

	private UnityEngine.UI.Text m_onlineNum;

	private UnityEngine.GameObject toggleFriend;

	/// <summary>
	/// Tab object the player last chose. UpdateList goes by its name to pick the friend or the
	/// corps list, and does nothing while it is null.
	/// </summary>
	private UnityEngine.GameObject m_lastTabGo;

	private UnityEngine.GameObject upClickArea;

	/// <summary>
	/// Real time since startup before which the friend list is not requested again. The corps field
	/// below works the same way, and OnHide resets both to 0.
	/// </summary>
	private float nextGetListTimeFriend;

	private float nextGetListTimeCorps;



	public PanelPersonRoom() : 
			base()
		{
			// The panel prefab and its preloaded UI resource share one path.
			SetPanelPrefabPath("UI/Room/PanelPersonRoom");
			AddPreLoadRes("UI/Room/PanelPersonRoom", EResType.UI, 0);
		}



	public override void Init()
	{
		guanZhongBtn = m_tran.Find("guanZhongBtn").gameObject;
		guanZhongNum = m_tran.Find("guanZhongBtn/txt_num").GetComponent<UnityEngine.UI.Text>();
		addAi_1_Btn = m_tran.Find("addAi_1_Btn").gameObject;
		model_2 = m_tran.Find("model_2").gameObject;
		startMatchBtn = m_tran.Find("startMatchBtn").gameObject;
		memberContent = m_tran.Find("memberContent").gameObject.AddComponent<DataGrid>();
		// The "render" child is the template that the grid copies for each seat, and each copy is
		// driven by ItemRoomHead.
		memberContent.SetItemRender(m_tran.Find("memberContent/render").gameObject, typeof(ItemRoomHead));
		memberContent.autoSelectFirst = false;
		memberContent.onItemSelected += OnMemberSelected;
		modeBtn = m_tran.Find("modeBtn").gameObject;
		modelTxt = m_tran.Find("modeBtn/Text").GetComponent<UnityEngine.UI.Text>();
		caiPanBtn = m_tran.Find("caiPanBtn").gameObject;
		caiPanBtnArrow = m_tran.Find("caiPanBtn/arrow");
		canPanNum = m_tran.Find("caiPanBtn/txt_num").GetComponent<UnityEngine.UI.Text>();
		memberContent_2 = m_tran.Find("memberContent_2").gameObject.AddComponent<DataGrid>();
		memberContent_2.SetItemRender(m_tran.Find("memberContent_2/render").gameObject, typeof(ItemRoomHead));
		memberContent_2.autoSelectFirst = false;
		memberContent_2.onItemSelected += OnMember2Selected;
		addAi_2_Btn = m_tran.Find("addAi_2_Btn").gameObject;
		model_1 = m_tran.Find("model_1").gameObject;
		model_1_grid = m_tran.Find("model_1/content").gameObject.AddComponent<DataGrid>();
		model_1_grid.SetItemRender(m_tran.Find("model_1/content/render").gameObject, typeof(ItemRoomModelRender));
		model_1_grid.onItemSelected += OnModel_1_Selected;
		model_1_grid.autoSelectFirst = false;
		model_2_grid = m_tran.Find("model_2/content").gameObject.AddComponent<DataGrid>();
		model_2_grid.SetItemRender(m_tran.Find("model_2/content/render").gameObject, typeof(ItemRoomModelRender));
		model_2_grid.autoSelectFirst = false;
		model_2_grid.onItemSelected += OnModel_2_Selected;
		caiPanView = m_tran.Find("caiPanView").gameObject;
		caiPanGrid = m_tran.Find("caiPanView/Content").gameObject.AddComponent<DataGrid>();
		caiPanGrid.SetItemRender(m_tran.Find("caiPanView/Content/Render_0").gameObject, typeof(ItemRoomHead));
		caiPanGrid.onItemSelected += CaiPanHeadSelect;
		// The referee list starts hidden and is shown or hidden by caiPanBtnClick.
		ExtendFuncHelper.TrySetActive(caiPanView.gameObject, false);
		inviteGrid = m_tran.Find("right/friendsList/invite/inviteContent").gameObject.AddComponent<DataGrid>();
		inviteGrid.SetItemRender(m_tran.Find("right/friendsList/invite/inviteContent/Render").gameObject, typeof(ItemPersonRoomInvite));
		toggleFriend = m_tran.Find("right/grid/toggleFriend").gameObject;
		m_onlineNum = m_tran.Find("right/onlineNum_txt").GetComponent<UnityEngine.UI.Text>();
		ExtendFuncHelper.TrySetActive(model_1, false);
		ExtendFuncHelper.TrySetActive(model_2, false);
		// TabBarChange runs directly here instead of waiting for a click. It sets m_lastTabGo,
		// fills the invite list from cached friend data and requests a fresh friend list.
		TabBarChange(toggleFriend, null);
		toggleFriend.GetComponent<UnityEngine.UI.Toggle>().isOn = true;
		upClickArea = m_tran.Find("upClickArea").gameObject;
	}

	/// <summary>
	/// A null renderData means an empty referee slot, since caiPanBtnClick pads the array with
	/// nulls. Clicking one asks the server for identity 1, but only when RoomModel.GetReferee finds
	/// nothing for the local player. A click on an occupied slot only logs.
	/// </summary>
	private void CaiPanHeadSelect(object renderData)
	{
		if (renderData == null)
		{
			p_player_info refereeInfo = RoomModel.GetReferee();
			if (refereeInfo == null)
			{
				NetLayer.Send(new tos_room_change_identity { identity = 1 });
				return;
			}
			Logger.Log("本来就是裁判", new object[0]);
			return;
		}
		Logger.Log("位置不为空", new object[0]);
	}

	/// <summary>
	/// This runs for a click on any side 1 seat, empty or not. If the local player holds a seat
	/// with an even room_pos (side 2), a side change is sent. If RoomModel.Player returns null, a
	/// confirm dialog offers a side 1 seat through identity 0.
	/// </summary>
	private void OnMemberSelected(object renderData)
	{
		Logger.Log("OnMemberSelected", new object[0]);
		p_player_info myInfo = RoomModel.Player();
		if (myInfo != null)
		{
			// Odd positions are side 1, so a player already there sends nothing.
			if (myInfo.room_pos % 2 != 1)
			{
				NetLayer.Send(new tos_room_change_side());
			}
		}
		else
		{
			UIManager.ShowTipPanel("Join a battle seat or not?", () =>
			{
				if (RoomModel.RoomInfo != null)
				{
					// RoomInfo is checked again inside the callback because the player may have
					// left the room while the dialog was open.
					NetLayer.Send(new tos_room_change_identity { identity = 0, side = 1 });
					return;
				}
				TipsManager.Instance.ShowTips("Not in the room", default(UnityEngine.Vector4), default(UnityEngine.Vector2), 3, 1f);
			}, null, true, false, null, null, 0f, 0, null);
		}
	}

	/// <summary>
	/// Mirror of OnMemberSelected for side 2. A player on an odd position switches sides, and a
	/// player without a seat is offered side 2.
	/// </summary>
	private void OnMember2Selected(object renderData)
	{
		Logger.Log("OnMember2Selected", new object[0]);
		p_player_info myInfo = RoomModel.Player();
		if (myInfo != null)
		{
			if (myInfo.room_pos % 2 != 0)
			{
				NetLayer.Send(new tos_room_change_side());
			}
		}
		else
		{
			UIManager.ShowTipPanel("Join a battle seat or not?", () =>
			{
				if (RoomModel.RoomInfo != null)
				{
					NetLayer.Send(new tos_room_change_identity { identity = 0, side = 2 });
					return;
				}
				TipsManager.Instance.ShowTips("Not in the room", default(UnityEngine.Vector4), default(UnityEngine.Vector2), 3, 1f);
			}, null, true, false, null, null, 0f, 0, null);
		}
	}

	/// <summary>
	/// Writes the picked option into the model_1_grid slot that was clicked last, then sets the
	/// later slots to match. A new rule category sets slot 1 to the first mode with that
	/// BonusTimeType and slot 2 to the first map that allows that mode. A new mode resets only slot
	/// 2, and a new map changes nothing else. For example, picking "Competition" (model "2") takes
	/// the first ConfigGameRule line whose BonusTimeType is "2".
	/// </summary>
	private void OnModel_2_Selected(object renderData)
	{
		if (renderData == null)
		{
			return;
		}
		ExtendFuncHelper.TrySetActive(model_2, false);
		// TargetGo is the slot render that opened this option list. The option itself does not say
		// which slot it belongs to.
		ItemRoomModelRender targetRender = model_1_grid.TargetGo.GetComponent<ItemRoomModelRender>();
		RoomModelData selected = renderData as RoomModelData;
		RoomModelData data = new RoomModelData();
		data.model = selected.model;
		data.name = selected.name;
		// The slot keeps its own type and takes only the model and name, so OnModel_1_Selected can
		// still tell which list to build for it.
		data.type = (targetRender.m_renderData as RoomModelData).type;
		targetRender.SetData(data);
		// Option types match the slot that opened the list, so this branch follows which slot
		// changed.
		if (selected.type == RoomModelType.Rule)
		{
			ConfigGameRuleLine[] rules = ConfigManager.GetConfig<ConfigGameRule>().m_dataArr;
			for (int i = 0; i < rules.Length; i++)
			{
				if (rules[i].BonusTimeType == selected.model)
				{
					data = new RoomModelData();
					data.model = rules[i].Type;
					data.name = rules[i].Mode_Name;
					data.type = (model_1_grid.ItemRenders[1].m_renderData as RoomModelData).type;
					model_1_grid.ItemRenders[1].SetData(data);
					Logger.Log("render index 1 setData model=[{0}] name=[{1}] type=[{2}]", new object[] { data.model, data.name, data.type });
					ConfigMapListLine[] ruleMaps = ConfigManager.GetConfig<ConfigMapList>().m_dataArr;
					for (int j = 0; j < ruleMaps.Length; j++)
					{
						// An empty CanUsingMode array means the map is allowed for every mode.
						if (Util.ArrayContain<string>(ruleMaps[j].CanUsingMode, data.model) || ruleMaps[j].CanUsingMode.Length == 0)
						{
							RoomModelData mapData = new RoomModelData();
							mapData.model = ruleMaps[j].MapId.ToString();
							mapData.name = ruleMaps[j].MapName;
							mapData.type = (model_1_grid.ItemRenders[2].m_renderData as RoomModelData).type;
							model_1_grid.ItemRenders[2].SetData(mapData);
							break;
						}
					}
					// The search stops at the first matching rule line, so config order decides
					// the default mode.
					return;
				}
			}
		}
		else if (selected.type == RoomModelType.Model)
		{
			ConfigMapListLine[] maps = ConfigManager.GetConfig<ConfigMapList>().m_dataArr;
			for (int i = 0; i < maps.Length; i++)
			{
				if (Util.ArrayContain<string>(maps[i].CanUsingMode, selected.model) || maps[i].CanUsingMode.Length == 0)
				{
					data = new RoomModelData();
					data.model = maps[i].MapId.ToString();
					data.name = maps[i].MapName;
					data.type = (model_1_grid.ItemRenders[2].m_renderData as RoomModelData).type;
					Logger.Log("render index 2 setData model=[{0}] name=[{1}] type=[{2}]", new object[] { data.model, data.name, data.type });
					model_1_grid.ItemRenders[2].SetData(data);
					return;
				}
			}
		}
	}

	/// <summary>
	/// Opens the option list and fills it based on the clicked slot's type. A Rule slot gets the
	/// two fixed categories "1" Quick and "2" Competition. A Model slot gets every rule line whose
	/// BonusTimeType equals slot 0's model. Any other slot gets the maps whose CanUsingMode holds
	/// slot 1's mode or is empty.
	/// </summary>
	private void OnModel_1_Selected(object renderData)
	{
		if (renderData == null)
		{
			return;
		}
		ExtendFuncHelper.TrySetActive(model_2, true);
		ItemRoomModelRender targetRender = model_1_grid.TargetGo.GetComponent<ItemRoomModelRender>();
		RoomModelType type = (targetRender.m_renderData as RoomModelData).type;
		if (type == RoomModelType.Rule)
		{
			System.Collections.Generic.List<RoomModelData> ruleList = new System.Collections.Generic.List<RoomModelData>();
			RoomModelData item = new RoomModelData();
			item.model = "1";
			item.name = "Quick";
			item.type = RoomModelType.Rule;
			ruleList.Add(item);
			item = new RoomModelData();
			item.model = "2";
			item.name = "Competition";
			item.type = RoomModelType.Rule;
			ruleList.Add(item);
			model_2_grid.Data = ruleList.ToArray();
			return;
		}
		if (type == RoomModelType.Model)
		{
			ConfigGameRuleLine[] rules = ConfigManager.GetConfig<ConfigGameRule>().m_dataArr;
			System.Collections.Generic.List<RoomModelData> modeList = new System.Collections.Generic.List<RoomModelData>();
			// Modes are filtered by the category now in slot 0, which may be a choice that has not
			// been sent to the server yet.
			string bonusTimeType = (model_1_grid.ItemRenders[0].m_renderData as RoomModelData).model;
			Logger.Log("BonusTimeType = {0}", new object[] { bonusTimeType });
			for (int i = 0; i < rules.Length; i++)
			{
				if (rules[i].BonusTimeType == bonusTimeType)
				{
					RoomModelData item = new RoomModelData();
					item.model = rules[i].Type;
					item.name = rules[i].Mode_Name;
					item.type = RoomModelType.Model;
					modeList.Add(item);
				}
			}
			model_2_grid.Data = modeList.ToArray();
			return;
		}
		System.Collections.Generic.List<RoomModelData> mapList = new System.Collections.Generic.List<RoomModelData>();
		ConfigMapList mapConfig = ConfigManager.GetConfig<ConfigMapList>();
		string gameRuleType = (model_1_grid.ItemRenders[1].m_renderData as RoomModelData).model;
		Logger.Log("GameRuleType = {0}", new object[] { gameRuleType });
		for (int i = 0; i < mapConfig.m_dataArr.Length; i++)
		{
			if (Util.ArrayContain<string>(mapConfig.m_dataArr[i].CanUsingMode, gameRuleType) || mapConfig.m_dataArr[i].CanUsingMode.Length == 0)
			{
				RoomModelData item = new RoomModelData();
				item.model = mapConfig.m_dataArr[i].MapId.ToString();
				item.name = mapConfig.m_dataArr[i].MapName;
				item.type = RoomModelType.Map;
				mapList.Add(item);
			}
		}
		model_2_grid.Data = mapList.ToArray();
	}

	/// <summary>
	/// Each handler is added once here. Both tab toggles share TabBarChange and are told apart by
	/// their object names.
	/// </summary>
	public override void InitEvent()
	{
		UGUIClickHandler.Get(guanZhongBtn).AddPointerClick(guanZhongBtnClick);
		UGUIClickHandler.Get(addAi_1_Btn).AddPointerClick(addAi_1_BtnClick);
		UGUIClickHandler.Get(startMatchBtn).AddPointerClick(startMatchBtnClick);
		UGUIClickHandler.Get(modeBtn).AddPointerClick(modeBtnClick);
		UGUIClickHandler.Get(caiPanBtn).AddPointerClick(caiPanBtnClick);
		UGUIClickHandler.Get(addAi_2_Btn).AddPointerClick(addAi_2_BtnClick);
		UGUIClickHandler.Get(toggleFriend).AddPointerClick(TabBarChange);
		UGUIClickHandler.Get(m_tran.Find("right/grid/toggleCorps")).AddPointerClick(TabBarChange);
		UGUIClickHandler.Get(m_tran.Find("back")).AddPointerClick(BackClick);
		ShowView(this.AddView<PanelChat>(), null, false);
		AddEventListener("ui_relation_data_change", UpdateList);
		AddEventListener("ui_role_icon_changed", UpdateMyIcon);
		// upClickArea is shown together with the referee view, and clicking it closes both.
		UGUIClickHandler.Get(upClickArea).AddPointerClick((UnityEngine.GameObject target, UnityEngine.EventSystems.PointerEventData eventData) =>
		{
			ExtendFuncHelper.TrySetActive(caiPanView, false);
			ExtendFuncHelper.TrySetActive(upClickArea, false);
		});
		// A click on the open picker also goes to modeBtnClick, which sends the chosen settings
		// and closes the picker.
		UGUIClickHandler.Get(model_1).AddPointerClick(modeBtnClick);
		UGUIClickHandler.Get(m_tran.Find("tips")).AddPointerClick((UnityEngine.GameObject target, UnityEngine.EventSystems.PointerEventData eventData) =>
		{
			ConfigRuleIntro config = ConfigManager.GetConfig<ConfigRuleIntro>();
			ConfigRuleIntroLine line = config.GetLine("room_tips");
			if (line != null)
			{
				// The config text holds the two characters backslash and n, which are turned into
				// real line breaks before display.
				UIManager.ShowTipMulTextPanel(line.Content.Replace("\\n", "\n"), line.Title, 610f, 440f);
			}
		});
		// Both relation events only redraw from cached data and send no new request.
		AddEventListener("ui_relation_friend_change", UpdateList);
	}

	/// <summary>
	/// Copies the changed icon into the local player's room entry, then redraws the whole panel
	/// through OnShow.
	/// </summary>
	private void UpdateMyIcon()
	{
		p_player_info myInfo = RoomModel.FindPlayer(PlayerSystem.roleId);
		myInfo.icon = PlayerSystem.roleData.icon;
		OnShow();
	}

	/// <summary>
	/// Asks for confirmation first, and sends the leave request only if room state still exists
	/// when the player confirms.
	/// </summary>
	private void BackClick(UnityEngine.GameObject target, UnityEngine.EventSystems.PointerEventData eventData)
	{
		UIManager.ShowTipPanel("Leave the room?", () =>
		{
			if (RoomModel.RoomInfo != null)
			{
				NetLayer.Send(new tos_room_leave_room());
				return;
			}
			TipsManager.Instance.ShowTips("Not in the room", default(UnityEngine.Vector4), default(UnityEngine.Vector2), 3, 1f);
		}, null, true, false, null, null, 0f, 0, null);
	}

	/// <summary>
	/// Fills the invite grid from the tab chosen last and shows the online and total counts. A
	/// nonzero handle counts as online.
	/// </summary>
	public void UpdateList()
	{
		if (m_lastTabGo == null)
		{
			return;
		}
		int onlineCount = 0;
		int totalCount = 0;
		if (m_lastTabGo.name == "toggleFriend")
		{
			// This sorts the shared FriendModel list in place, with larger handles first, so
			// online friends come before offline ones. For example, handles [0,3,0,1] become
			// [3,1,0,0], and the text reads "Online Members2/4".
			FriendModel.m_friendList.Sort((p_friend_data a, p_friend_data b) => b.handle - a.handle);
			inviteGrid.Data = FriendModel.m_friendList.ToArray();
			totalCount = FriendModel.m_friendList.Count;
			for (int i = 0; i < totalCount; i++)
			{
				if (FriendModel.m_friendList[i].handle != 0)
				{
					onlineCount++;
				}
			}
		}
		else
		{
			// The sort flag is set to DEFAULT before SortMemberList, so the corps list keeps one
			// order whatever another screen set before.
			CorpsDataManager.SortFlag = CORPS_MEMBER_SORT_COLS.DEFAULT;
			CorpsDataManager.SortMemberList();
			System.Collections.Generic.List<p_corps_member_toc> members = new System.Collections.Generic.List<p_corps_member_toc>();
			for (int i = 0; i < CorpsDataManager.m_MemList1.Count; i++)
			{
				// The local player is left out of the invite list and of both counts.
				if (CorpsDataManager.m_MemList1[i].id != PlayerSystem.roleId)
				{
					members.Add(CorpsDataManager.m_MemList1[i]);
				}
			}
			inviteGrid.Data = members.ToArray();
			totalCount = members.Count;
			for (int i = 0; i < totalCount; i++)
			{
				if (members[i].handle != 0)
				{
					onlineCount++;
				}
			}
		}
		m_onlineNum.text = "Online Members" + onlineCount + "/" + totalCount;
	}

	/// <summary>
	/// Shows cached data at once, then sends a server request at most once every 5 seconds per tab.
	/// realtimeSinceStartup does not depend on the game time scale. A click inside the 5-second
	/// window only redraws.
	/// </summary>
	private void TabBarChange(UnityEngine.GameObject target, UnityEngine.EventSystems.PointerEventData eventData)
	{
		m_lastTabGo = target;
		UpdateList();
		if (target.name == "toggleFriend")
		{
			if (nextGetListTimeFriend > UnityEngine.Time.realtimeSinceStartup)
			{
				return;
			}
			FriendModel.RequestFriendList(true);
			nextGetListTimeFriend = UnityEngine.Time.realtimeSinceStartup + 5f;
			return;
		}
		if (nextGetListTimeCorps > UnityEngine.Time.realtimeSinceStartup)
		{
			return;
		}
		NetLayer.Send(new tos_corps_get_data());
		nextGetListTimeCorps = UnityEngine.Time.realtimeSinceStartup + 5f;
	}

	private void guanZhongBtnClick(UnityEngine.GameObject target, UnityEngine.EventSystems.PointerEventData eventData)
	{
		// Opens the spectator panel as a pop-up layer.
		UIManager.PopPanel<PanelGuanZhongView>(null, true, null, false, LayerType.POP, true, 0.5f);
	}

	private void addAi_1_BtnClick(UnityEngine.GameObject target, UnityEngine.EventSystems.PointerEventData eventData)
	{
		// Counting stops at the first empty slot, so a gap in the middle is filled before the
		// later slots. This needs memberContent.Data to have five entries, which OnShow sets.
		int count = 0;
		for (int i = 0; i < 5; i++)
		{
			if (memberContent.Data[i] == null)
			{
				break;
			}
			count++;
		}
		// This finds the first free slot on side 1 and turns its index into an odd seat number. For
		// example, free slot index 2 gives pos 5.
		int pos = 2 * count + 1;
		NetLayer.Send(new tos_room_add_robot { pos = pos });
	}

	private void startMatchBtnClick(UnityEngine.GameObject target, UnityEngine.EventSystems.PointerEventData eventData)
	{
		// Sends the start request without checks of its own; OnShow controls whether the button
		// can be clicked.
		NetLayer.Send(new tos_room_start_game());
	}

	/// <summary>
	/// Only the room leader can use this, and it works as a toggle. The first click opens the
	/// picker filled from model_1_data. The next click closes it and sends the mode from slot 1 and
	/// the map from slot 2; slot 0 only filters the choices. Because the picker is refilled from
	/// model_1_data, which changes only in OnShow, closing it sends the edited slots, while
	/// reopening before the next OnShow shows the last OnShow values again.
	/// </summary>
	private void modeBtnClick(UnityEngine.GameObject target, UnityEngine.EventSystems.PointerEventData eventData)
	{
		if (RoomModel.RoomInfo.leader != PlayerSystem.roleId)
		{
			return;
		}
		if (model_1.activeSelf)
		{
			ExtendFuncHelper.TrySetActive(model_1, false);
			ExtendFuncHelper.TrySetActive(model_2, false);
			string rule = "";
			int mapId = 0;
			for (int i = 0; i < model_1_grid.ItemRenders.Count; i++)
			{
				RoomModelData data = model_1_grid.ItemRenders[i].m_renderData as RoomModelData;
				if (i == 1)
				{
					rule = data.model;
				}
				else if (i == 2)
				{
					// The map slot's model is always written as MapId.ToString(), so parsing it
					// gives the map id back.
					mapId = int.Parse(data.model);
				}
			}
			ConfigGameRuleLine ruleLine = ConfigManager.GetConfig<ConfigGameRule>().GetLine(rule);
			Logger.Log("set rule={0},mapId={1},ruleLine={2}", new object[] { rule, mapId, ruleLine });
			// The player limit comes from the chosen rule line, not from the current room.
			NetLayer.Send(new tos_room_set_rule { rule = rule, map = mapId, max_player = ruleLine.AllPlayersMax() });
			return;
		}
		ExtendFuncHelper.TrySetActive(model_1, true);
		model_1_grid.Data = model_1_data.ToArray();
	}

	/// <summary>
	/// Shows or hides the referee list and the click catcher together. The arrow is flipped on x
	/// while the list is closed.
	/// </summary>
	private void caiPanBtnClick(UnityEngine.GameObject target, UnityEngine.EventSystems.PointerEventData eventData)
	{
		ExtendFuncHelper.TrySetActive(caiPanView.gameObject, !caiPanView.gameObject.activeSelf);
		ExtendFuncHelper.TrySetActive(upClickArea, caiPanView.gameObject.activeSelf);
		if (caiPanView.gameObject.activeSelf)
		{
			caiPanBtnArrow.localScale = UnityEngine.Vector2.one;
			// The referee array is padded to five entries, and the null entries become empty slots
			// that CaiPanHeadSelect treats as join-as-referee.
			p_player_info[] referees = new p_player_info[5];
			for (int i = 0; i < 5; i++)
			{
				if (RoomModel.RoomInfo.referees.Length > i)
				{
					referees[i] = RoomModel.RoomInfo.referees[i];
				}
			}
			caiPanGrid.Data = referees;
			return;
		}
		caiPanBtnArrow.localScale = new UnityEngine.Vector3(-1f, 1f, 1f);
	}

	private void addAi_2_BtnClick(UnityEngine.GameObject target, UnityEngine.EventSystems.PointerEventData eventData)
	{
		int count = 0;
		for (int i = 0; i < 5; i++)
		{
			if (memberContent_2.Data[i] == null)
			{
				break;
			}
			count++;
		}
		// This finds the first free slot on side 2 and turns its index into an even seat number. For
		// example, free slot index 2 gives pos 6.
		int pos = 2 * count + 2;
		NetLayer.Send(new tos_room_add_robot { pos = pos });
	}

	public override void OnBack()
	{
	}

	public override void OnDestroy()
	{
	}

	/// <summary>
	/// Resetting both throttles lets the next show request fresh friend and corps lists at once.
	/// </summary>
	public override void OnHide()
	{
		nextGetListTimeCorps = 0f;
		nextGetListTimeFriend = 0f;
	}

	/// <summary>
	/// Rebuilds all views from RoomModel.RoomInfo. It runs whenever the panel is shown and also
	/// from UpdateMyIcon. It also selects the friend tab again and rebuilds model_1_data, so any
	/// picker choice not yet sent is lost.
	/// </summary>
	public override void OnShow()
	{
		toggleFriend.GetComponent<UnityEngine.UI.Toggle>().isOn = true;
		TabBarChange(toggleFriend, null);
		p_player_info[] side1 = new p_player_info[5];
		p_player_info[] side2 = new p_player_info[5];
		for (int i = 0; i < RoomModel.RoomInfo.players.Length; i++)
		{
			if (RoomModel.RoomInfo.players[i].room_pos % 2 == 1)
			{
				// Odd positions map to side1 slots, for example pos 1 to slot 0, pos 3 to slot 1
				// and pos 9 to slot 4.
				side1[RoomModel.RoomInfo.players[i].room_pos / 2] = RoomModel.RoomInfo.players[i];
			}
			else
			{
				// Even positions map to side2 slots, for example pos 2 to slot 0 and pos 10 to
				// slot 4.
				side2[RoomModel.RoomInfo.players[i].room_pos / 2 - 1] = RoomModel.RoomInfo.players[i];
			}
		}
		memberContent.Data = side1;
		memberContent_2.Data = side2;
		modelTxt.text = RoomModel.GetRuleStr(RoomModel.RoomInfo.rule, RoomModel.RoomInfo.map);
		ConfigGameRuleLine ruleLine = ConfigManager.GetConfig<ConfigGameRule>().GetLine(RoomModel.RoomInfo.rule);
		model_1_data.Clear();
		RoomModelData data = new RoomModelData();
		data.type = RoomModelType.Rule;
		data.model = ruleLine.BonusTimeType;
		// BonusTimeType "1" is named Quick and any other value Competition, matching the two fixed
		// options in OnModel_1_Selected.
		if (ruleLine.BonusTimeType == "1")
		{
			data.name = "Quick";
		}
		else
		{
			data.name = "Competition";
		}
		model_1_data.Add(data);
		data = new RoomModelData();
		data.type = RoomModelType.Model;
		data.model = RoomModel.RoomInfo.rule;
		data.name = ruleLine.Mode_Name;
		model_1_data.Add(data);
		ConfigMapListLine mapLine = ConfigManager.GetConfig<ConfigMapList>().GetLine(RoomModel.RoomInfo.map.ToString());
		data = new RoomModelData();
		data.type = RoomModelType.Map;
		data.model = mapLine.MapId.ToString();
		data.name = mapLine.MapName;
		model_1_data.Add(data);
		// Only the leader sees the start button. It can be clicked only when each side has at
		// least one entry in players.
		if (RoomModel.RoomInfo.leader == PlayerSystem.roleId)
		{
			ExtendFuncHelper.TrySetActive(startMatchBtn, true);
			bool hasSide1 = false;
			bool hasSide2 = false;
			for (int i = 0; i < RoomModel.RoomInfo.players.Length; i++)
			{
				if (RoomModel.RoomInfo.players[i].room_pos % 2 == 1)
				{
					hasSide1 = true;
				}
				else
				{
					hasSide2 = true;
				}
			}
			startMatchBtn.GetComponent<UnityEngine.UI.Button>().interactable = hasSide1 && hasSide2;
		}
		else
		{
			ExtendFuncHelper.TrySetActive(startMatchBtn, false);
		}
		// The referee and spectator counts are shown against fixed limits of 5 and 50.
		canPanNum.text = RoomModel.RoomInfo.referees.Length + "/5";
		guanZhongNum.text = RoomModel.RoomInfo.spectators.Length + "/50";
		// The referee list is refreshed only while it is open, in the same way as caiPanBtnClick.
		if (caiPanView.gameObject.activeSelf)
		{
			caiPanBtnArrow.localScale = UnityEngine.Vector2.one;
			p_player_info[] referees = new p_player_info[5];
			for (int i = 0; i < 5; i++)
			{
				if (RoomModel.RoomInfo.referees.Length > i)
				{
					referees[i] = RoomModel.RoomInfo.referees[i];
				}
			}
			caiPanGrid.Data = referees;
		}
		UpdateAIBtn();
	}

	/// <summary>
	/// Compares each side's count in players with the current rule's CampPlayersMax. When a side is
	/// full, its add-robot button turns gray and stops taking raycasts, so clicks no longer reach
	/// it. For example, with CampPlayersMax 5 and five players on side 1, only addAi_1_Btn is
	/// disabled.
	/// </summary>
	private void UpdateAIBtn()
	{
		ConfigGameRuleLine ruleLine = ConfigManager.GetConfig<ConfigGameRule>().GetLine(RoomModel.RoomInfo.rule);
		int side1Count = 0;
		int side2Count = 0;
		for (int i = 0; i < RoomModel.RoomInfo.players.Length; i++)
		{
			if (RoomModel.RoomInfo.players[i].room_pos % 2 == 1)
			{
				side1Count++;
			}
			else
			{
				side2Count++;
			}
		}
		if (side1Count >= ruleLine.CampPlayersMax)
		{
			Util.SetGoGrayShader(addAi_1_Btn, true);
			addAi_1_Btn.GetComponent<UnityEngine.UI.Image>().raycastTarget = false;
		}
		else
		{
			Util.SetGoGrayShader(addAi_1_Btn, false);
			addAi_1_Btn.GetComponent<UnityEngine.UI.Image>().raycastTarget = true;
		}
		if (side2Count >= ruleLine.CampPlayersMax)
		{
			Util.SetGoGrayShader(addAi_2_Btn, true);
			addAi_2_Btn.GetComponent<UnityEngine.UI.Image>().raycastTarget = false;
			return;
		}
		Util.SetGoGrayShader(addAi_2_Btn, false);
		addAi_2_Btn.GetComponent<UnityEngine.UI.Image>().raycastTarget = true;
	}

	public override void Update()
	{
	}
}
