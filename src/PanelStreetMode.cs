/*
 * Drives the street-mode lobby panel: a grid of selectable modes, a featured mode row, a
 * create-room button and a weekly reward strip fed by three missions. Clicking a mode checks its
 * level, weekday and time-window rules, then opens the matching tip and starts a timer that sends
 * the match request. The featured mode sends the static rule array, built in Init from
 * StreetModel.m_groupModes and rebuilt by PanelStreetModeGroup when the player confirms a filter.
 * OnShow and SetMissionUIByData refresh lock overlays and reward state, and Update keeps the team
 * target panel in step with leadership.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using 졶;

public class PanelStreetMode : BasePanel
{
	private const int WeeklyMissionId = 5000;

	private DataGrid m_streetModes;

	private Text CDtime;

	private Text WinNum;

	private Image[] winGroup;

	private Image[] rewardGroup;

	private Image winbar;

	private Text bigmodeName;

	private Text bigmodeNum;

	private GameObject bigmodeOpenTips;

	private Text bigmodeOpenTipsText;

	private GameObject bigrule;

	private GameObject m_targetPanel;

	private GameObject m_bigstreet;

	private Button m_btnRoom;

	private GameObject m_lockRoom;

    private GameObject m_lockObj;

	/// <summary>
	/// Shared with PanelStreetModeGroup, which overwrites it on confirm; holds every ModeGroup
	/// string of the selected groups, flattened in order, and is sent as the rules of the featured
	/// mode's match request.
	/// </summary>
	public static string[] rule = new string[0];

	/// <summary>
	/// Index i here pairs with rewardGroup[i] for icons, claim clicks and tips; the entry at index
	/// 2 also supplies the win count and bar.
	/// </summary>
	private int[] weeklymissionGroup = new int[]
	{
		5001,
		5002,
		5003
	};

	/// <summary>
	/// Config row 5 of the street-mode table, read once in Init and used for the featured mode's
	/// labels, rule text, lock gates and match type.
	/// </summary>
	private ConfigStreetModeLine bigModeLine;

	public PanelStreetMode()
	{
		this.SetPanelPrefabPath("UI/Main/PanelStreetMode");
		AddPreLoadRes("UI/Main/PanelStreetMode", EResType.UI, 0);
	}

	public override void Init()
	{
		this.CDtime = m_tran.Find("WeeklyReward/DayNum").GetComponent<Text>();
		this.WinNum = m_tran.Find("WeeklyReward/WinNum").GetComponent<Text>();
		// Nine win markers, itemWin1 to itemWin9, each turned on by SetMissionUIByData for every
		// win counted.
		this.winGroup = new Image[9];
		for (int i = 0; i < 9; i++)
		{
			this.winGroup[i] = m_tran.Find("WeeklyReward/winGroip/itemWin" + (i + 1).ToString() + "/Image").GetComponent<Image>();
		}
		this.rewardGroup = new Image[3];
		for (int j = 0; j < 3; j++)
		{
			this.rewardGroup[j] = m_tran.Find("WeeklyReward/WinReward/Reward" + (j + 1).ToString()).GetComponent<Image>();
		}
		this.winbar = m_tran.Find("WeeklyReward/missionBarbg/bar").GetComponent<Image>();
		this.m_streetModes = m_tran.Find("ScrollDataGrid/content").gameObject.AddComponent<DataGrid>();
		this.m_streetModes.SetItemRender(m_tran.Find("ScrollDataGrid/content/ItemStreetMode").gameObject, typeof(ItemStreetMode));
		this.m_streetModes.Data = ConfigManager.GetConfig<ConfigStreetMode>().GetConfigShowInGrid();
		this.m_streetModes.onItemSelected += this.OnItemClickMode;
		this.bigmodeName = m_tran.Find("BigStreetMode/ModeName").GetComponent<Text>();
		this.bigmodeNum = m_tran.Find("BigStreetMode/ModeNum").GetComponent<Text>();
		this.m_bigstreet = m_tran.Find("BigStreetMode").gameObject;
		// Everything below that reads bigModeLine assumes GetLine(5) returned a row; the labels
		// are set once here and not refreshed on show.
		this.bigModeLine = ConfigManager.GetConfig<ConfigStreetMode>().GetLine(5);
		this.bigmodeName.text = this.bigModeLine.DisplayName;
		this.bigmodeNum.text = this.bigModeLine.ModeNum;
		this.bigmodeOpenTips = m_tran.Find("BigStreetMode/OpenTips").gameObject;
		this.bigmodeOpenTipsText = m_tran.Find("BigStreetMode/OpenTips/Text").GetComponent<Text>();
		string text = this.bigModeLine.OpenTips;
		if (string.IsNullOrEmpty(text))
		{
			ExtendFuncHelper.TrySetActive(this.bigmodeOpenTips, false);
		}
		else
		{
			ExtendFuncHelper.TrySetActive(this.bigmodeOpenTips, true);
			// Config text stores line breaks as a literal backslash followed by n, so they are
			// turned into real newlines before display.
			this.bigmodeOpenTipsText.text = text.Replace("\\n", "\n");
		}
		this.bigrule = m_tran.Find("BigStreetMode/BtnRule").gameObject;
		this.m_targetPanel = m_tran.Find("targetPanel").gameObject;
		this.m_btnRoom = m_tran.Find("btnRoom").GetComponent<Button>();
		this.m_lockRoom = m_tran.Find("btnRoom/lock").gameObject;
		this.m_lockObj = transform.Find("BigStreetMode/lock").gameObject;
		// Seeds the rule array from the groups already chosen, so the featured mode has rules
		// before the filter panel is ever confirmed; StreetModel.m_groupModes must exist at this
		// point.
		List<string> list = new List<string>();
		for (int k = 0; k < StreetModel.m_groupModes.Count; k++)
		{
			for (int l = 0; l < StreetModel.m_groupModes[k].ModeGroup.Length; l++)
			{
				list.Add(StreetModel.m_groupModes[k].ModeGroup[l]);
			}
		}
		PanelStreetMode.rule = list.ToArray();
	}

	private void GetReward(int i)
	{
		// A reward is claimed only while its mission is DONE; clicks in any other state do
		// nothing.
		SyncMission mission = PlayerMissionData.singleton.GetMission(this.weeklymissionGroup[i]);
		if (mission.m_status == SyncMission.MISSION_STATE.DONE)
		{
			PlayerMissionData.getMissionReward(mission.m_iMissionId);
		}
	}

	private void OnItemClickMode(object renderData)
	{
		ConfigStreetModeLine cfg = renderData as ConfigStreetModeLine;
		// Only the first LevelLimit entry is checked; an empty array means no level gate.
		if (cfg.LevelLimit.Length > 0 && Global.knight.level < cfg.LevelLimit[0])
		{
			TipsManager.Instance.ShowTips(string.Format("Open at Lv.{0}", cfg.LevelLimit[0]), default(Vector4), default(Vector2), 3, 1f);
			return;
		}
		if (cfg.WeekLimit.Length > 0)
		{
			// DayOfWeek puts Sunday at 0, so it is moved to 7 to give Monday 1 through Sunday 7,
			// the numbering WeekLimit entries are compared against.
			int num = (int)TimeUtil.GetNowTime().DayOfWeek;
			if (num == 0)
			{
				num = 7;
			}
			if (Array.IndexOf<int>(cfg.WeekLimit, num) == -1)
			{
				TipsManager.Instance.ShowTips("Not open date", default(Vector4), default(Vector2), 3, 1f);
				return;
			}
		}
		if (cfg.TimeLimit.Length > 0)
		{
			// TimeLimit holds windows split by ';', each written as start#end with times as HHMM
			// numbers; for example "930#1400" becomes 9:30 to 14:00 today via /100 for hours and
			// %100 for minutes.
			string[] array = cfg.TimeLimit.Split(new char[]
			{
				';'
			});
			DateTime nowTime = TimeUtil.GetNowTime();
			for (int i = 0; i < array.Length; i++)
			{
				int startHour = int.Parse(array[i].Split(new char[]
				{
					'#'
				})[0]);
				DateTime startTime = TimeUtil.GetTodayTime(startHour / 100, startHour % 100, 0);
				int endHour = int.Parse(array[i].Split(new char[]
				{
					'#'
				})[1]);
				DateTime endTime = TimeUtil.GetTodayTime(endHour / 100, endHour % 100, 0);
				if (nowTime >= startTime && nowTime <= endTime)
				{
					TipsManager.Instance.ShowTips("Not open time", default(Vector4), default(Vector2), 3, 1f);
					return;
				}
			}
		}
		// The matching tip opens before the wait-time lookup, so it still appears when the config
		// row is missing and no request is scheduled.
		UIManager.PopPanel<PanelMatchingTips>(null, false, null, false, LayerType.Chat, true, 0.5f);
        // The request is only sent if this misc row exists; its integer value is the delay in
        // seconds passed to the timer.
        ConfigMiscLine line = ConfigManager.GetConfig<ConfigMisc>().GetLine("match_wait_time_street");
        if (line != null)
        {
            Global.matchWaitID = -1;
            float waitTime = line.ValueInt;
            System.Action onTimeCallback = null;
            if (null == onTimeCallback)
            {
                // The closure captures cfg, so the request uses the mode clicked even if another
                // is clicked before the timer fires; for Group 2 and ModeId 7 the match type is
                // "pvp_2_7", with the mode's own GameRule as rules.
                onTimeCallback = delegate()
                {
                    NetLayer.Send(new tos_player_start_match
                    {
                        match_type = string.Format("pvp_{0}_{1}", cfg.Group, cfg.ModeId),
                        rules = cfg.GameRule
                    });
                    if (-1 != Global.matchWaitID)
                    {
                        Global.matchWaitID = -1;
                    }
                };
            }
            // The timer id is kept in Global.matchWaitID and set back to -1 when the callback
            // runs.
            Global.matchWaitID = TimerManager.SetTimeOut(waitTime, onTimeCallback);
        }
	}

	public override void InitEvent()
	{
		UGUIClickHandler.Get(this.bigrule).onPointerClick += delegate(GameObject param0, PointerEventData param1)
		{
			UIManager.ShowTipMulLineTextPanel(this.bigModeLine.ModeRule.Replace("\\n", "\n"), null, 610f, 440f);
		};
		// Reward chest clicks map one to one onto weeklymissionGroup indices 0, 1 and 2 through
		// GetReward.
		UGUIClickHandler.Get(this.rewardGroup[0].gameObject).onPointerClick += delegate(GameObject param0, PointerEventData param1)
		{
			this.GetReward(0);
		};
		UGUIClickHandler.Get(this.rewardGroup[1].gameObject).onPointerClick += delegate(GameObject param0, PointerEventData param1)
		{
			this.GetReward(1);
		};
		UGUIClickHandler.Get(this.rewardGroup[2].gameObject).onPointerClick += delegate(GameObject param0, PointerEventData param1)
		{
			this.GetReward(2);
		};
		UGUIClickHandler.Get(m_tran.Find("btnback")).onPointerClick += delegate(GameObject param0, PointerEventData param1)
		{
			UIManager.ShowPanel<PanelMain2>(null, true);
		};
		// Mission data updates repaint the win count, bar and chest icons without reopening the
		// panel.
		this.AddEventListener("proxy_daily_mission_data_updated", new EventCallback(this.SetMissionUIByData));
		UGUIClickHandler.Get(m_tran.Find("BigStreetMode/Button")).onPointerClick += delegate(GameObject param0, PointerEventData param1)
		{
			UIManager.PopPanel<PanelStreetModeGroup>(null, true, null, false, LayerType.POP, true, 0.5f);
		};
		UGUIClickHandler.Get(this.m_bigstreet).onPointerClick += delegate(GameObject param0, PointerEventData param1)
		{
            // While the featured mode's lock object is active, no request is sent and a tip is
            // shown instead. Otherwise the request goes through the delayed path below.
            if (this.m_lockObj.active)
			{
				if (this.bigModeLine.LevelLimit.Length > 0 && Global.knight.level < this.bigModeLine.LevelLimit[0])
				{
					TipsManager.Instance.ShowTips(string.Format("Open at Lv.{0}", this.bigModeLine.LevelLimit[0]), default(Vector4), default(Vector2), 3, 1f);
				}
				else
				{
					TipsManager.Instance.ShowTips("Not open date", default(Vector4), default(Vector2), 3, 1f);
				}
				return;
			}
			UIManager.PopPanel<PanelMatchingTips>(null, false, null, false, LayerType.Chat, true, 0.5f);
			Logger.Log(string.Format("<color=#66FF33>【街机】tos_player_start_match：{0}</color>", string.Format("pvp_{0}_{1}", this.bigModeLine.Group, this.bigModeLine.ModeId)));
			// Same delayed send as grid items, but with bigModeLine's group and id and the shared
			// rule array instead of a per-mode GameRule.
			ConfigMiscLine line = ConfigManager.GetConfig<ConfigMisc>().GetLine("match_wait_time_street");
			if (line != null)
			{
				Global.matchWaitID = -1;
				float waitTime = (float)line.ValueInt;
				System.Action onTimeCallback = null;
				if (null == onTimeCallback)
				{
					onTimeCallback = delegate()
					{
						NetLayer.Send(new tos_player_start_match
						{
							match_type = string.Format("pvp_{0}_{1}", this.bigModeLine.Group, this.bigModeLine.ModeId),
							rules = PanelStreetMode.rule
						});
						if (-1 != Global.matchWaitID)
						{
							Global.matchWaitID = -1;
						}
					};
				}
				Global.matchWaitID = TimerManager.SetTimeOut(waitTime, onTimeCallback);
			}
			Logger.Log(string.Format("<color=#66FF33>【街机】tos_player_start_match：{0}</color>", string.Format("pvp_{0}_{1}", this.bigModeLine.Group, this.bigModeLine.ModeId)));
		};
		UGUIClickHandler.Get(this.m_btnRoom.gameObject).onPointerClick += delegate(GameObject param0, PointerEventData param1)
		{
			// Team members who are not the leader get no response; the lock overlay set in OnShow
			// shows this.
			if (TeamModel.EnteredTeam() && TeamModel.GetCurrentTeam().leader != PlayerSystem.roleId)
			{
				return;
			}
			// A leader in a team is asked to confirm first, since creating a room leaves the team;
			// outside a team the request is sent at once.
			if (TeamModel.EnteredTeam())
			{
				UIManager.ShowTipPanel("You will leave your team if you want to create a room. Continue?", delegate
				{
					NetLayer.Send(new tos_room_create_room());
				}, null, true, false, null, null, 0f, 0, null);
			}
			else
			{
				NetLayer.Send(new tos_room_create_room());
			}
		};
        // Each chest tip looks up its mission row when shown and returns null if the row is
        // missing; all three share one title and differ only in description.
        MiniTipsManager.get(this.rewardGroup[0].gameObject).miniTipsDataFunc = (delegate(GameObject go)
        {
            ConfigMissionLine line = ConfigManager.GetConfig<ConfigMission>().GetLine(this.weeklymissionGroup[0]);
            if (line == null)
            {
                return null;
            }
            return new MiniTipsData
            {
                name = "Leisure Reward Chest",
                dec = line.Desc
            };
        });
        MiniTipsManager.get(this.rewardGroup[1].gameObject).miniTipsDataFunc = (delegate(GameObject go)
        {
            ConfigMissionLine line = ConfigManager.GetConfig<ConfigMission>().GetLine(this.weeklymissionGroup[1]);
            if (line == null)
            {
                return null;
            }
            return new MiniTipsData
            {
                name = "Leisure Reward Chest",
                dec = line.Desc
            };
        });
        MiniTipsManager.get(this.rewardGroup[2].gameObject).miniTipsDataFunc = (delegate(GameObject go)
        {
            ConfigMissionLine line = ConfigManager.GetConfig<ConfigMission>().GetLine(this.weeklymissionGroup[2]);
            if (line == null)
            {
                return null;
            }
            return new MiniTipsData
            {
                name = "Leisure Reward Chest",
                dec = line.Desc
            };
        });
	}

	public override void OnBack()
	{
	}

	public override void OnDestroy()
	{
	}

	public override void OnHide()
	{
	}

	public override void OnShow()
	{
		this.SetMissionUIByData();
		// The room button works only with no team or as leader, matching the early return in its
		// click handler.
		if (TeamModel.GetCurrentTeam() == null)
		{
			this.m_btnRoom.enabled = true;
			ExtendFuncHelper.TrySetActive(this.m_lockRoom, false);
		}
		else
		{
			bool flag = TeamModel.GetCurrentTeam().leader == PlayerSystem.roleId;
			this.m_btnRoom.enabled = flag;
			ExtendFuncHelper.TrySetActive(this.m_lockRoom, !flag);
		}
        // weekdayOk is the weekday gate and levelOk is the level gate. The featured mode is locked if
        // either fails. Time windows are not checked here, unlike grid items.
        bool weekdayOk = true;
        if (this.bigModeLine.WeekLimit.Length > 0)
        {
            int weekday = (int)TimeUtil.GetNowTime().DayOfWeek;
            if (weekday == 0)
            {
                weekday = 7;
            }
            if (Array.IndexOf<int>(this.bigModeLine.WeekLimit, weekday) == -1)
            {
                weekdayOk = false;
            }
        }
        bool levelOk = true;
        if (this.bigModeLine.LevelLimit.Length > 0 && Global.knight.level < this.bigModeLine.LevelLimit[0])
        {
            levelOk = false;
        }
        if (weekdayOk && levelOk)
        {
            ExtendFuncHelper.TrySetActive(this.m_lockObj, false);
        }
        else
        {
            ExtendFuncHelper.TrySetActive(this.m_lockObj, true);
        }
	}

	public void SetMissionUIByData()
	{
		int doneCount = 0;
		SyncMission mission = PlayerMissionData.singleton.GetMission(this.weeklymissionGroup[0]);
		SyncMission mission2 = PlayerMissionData.singleton.GetMission(this.weeklymissionGroup[1]);
		SyncMission mission3 = PlayerMissionData.singleton.GetMission(this.weeklymissionGroup[2]);
		// Only the third weekly mission drives the win counter, bar and markers; the first two
		// only set their chest icons.
		doneCount = mission3.m_doneCount;
		this.WinNum.text = string.Concat(new object[]
		{
			"Win:",
			doneCount.ToString(),
			"/",
			mission3.m_configCount
		});
		// The bar counts from the first win; for example 3 wins out of 9 fills 2/8 = 0.25.
		this.winbar.fillAmount = (float)(doneCount - 1) / (float)(mission3.m_configCount - 1);
		// Markers are only switched on here, never off, so lowering the count leaves earlier
		// markers visible.
		for (int i = 0; i < doneCount; i++)
		{
			ExtendFuncHelper.TrySetActive(this.winGroup[i].gameObject, true);
		}
		this.SetRewardData(this.rewardGroup[0], mission);
		this.SetRewardData(this.rewardGroup[1], mission2);
		this.SetRewardData(this.rewardGroup[2], mission3);
		int weekday = (int)TimeUtil.GetNowTime().DayOfWeek;
		if (weekday == 0)
		{
			weekday = 7;
		}
		// Days left counts through Sunday: Monday (1) shows 7, Sunday (7) shows 1.
		this.CDtime.text = (8 - weekday).ToString() + " Days ";
	}

	public void SetRewardData(Image reward, SyncMission data)
	{
		// Three icons: one for DONE and not yet claimed, one for GOTREWARD, and a default for any
		// other state.
		if (data.m_status == SyncMission.MISSION_STATE.DONE)
		{
			ExtendFuncHelper.SetSprite(reward, ResourceManager.LoadSprite("Common2", "JiejiGiftGet"), "");
			return;
		}
		if (data.m_status == SyncMission.MISSION_STATE.GOTREWARD)
		{
			ExtendFuncHelper.SetSprite(reward, ResourceManager.LoadSprite("Common2", "JiejiGift1"), "");
			return;
		}
		ExtendFuncHelper.SetSprite(reward, ResourceManager.LoadSprite("Common2", "JiejiGift"), "");
	}

	public override void Update()
	{
		// Checks team state every frame while open, since team changes arrive without an event
		// here.
		if (!this.IsOpen())
		{
			return;
		}
		if (TeamModel.GetCurrentTeam() == null)
		{
			if (this.m_targetPanel.activeSelf)
			{
				ExtendFuncHelper.TrySetActive(this.m_targetPanel, false);
			}
			return;
		}
		// The target panel is shown only to team members who are not the leader.
		bool flag = TeamModel.GetCurrentTeam().leader == PlayerSystem.roleId;
		ExtendFuncHelper.TrySetActive(this.m_targetPanel, !flag);
	}

	private void Toc_player_get_mission_reward(toc_player_get_mission_reward data)
	{
		int num = data.mission_id;
		// Looks up the reward row from the mission id; items are shown only if the row exists and
		// no battle is running.
		ConfigRewardLine line = ConfigManager.GetConfig<ConfigReward>().GetLine(PlayerMissionData.singleton.GetMissionRewardId(num));
		if (line != null && !UIManager.IsBattle())
		{
			PanelRewardItemTipsWithEffect.DoShow(line.ItemList, false, LayerType.POP);
		}
	}

	/// <summary>
	/// Grid cell for one street mode, filled from a ConfigStreetModeLine and locked when its day,
	/// time or level gate fails.
	/// </summary>
	private class ItemStreetMode : ItemRender
	{
		private Image m_itembg;

		private Text m_ruleName;

		private GameObject m_btnRule;

		private Text m_rulenum;

		public override void Awake()
		{
			this.m_itembg = base.transform.GetComponent<Image>();
			this.m_ruleName = base.transform.Find("ModeName").GetComponent<Text>();
			this.m_btnRule = base.transform.Find("BtnRule").gameObject;
			this.m_rulenum = base.transform.Find("ModeNum").GetComponent<Text>();
            this.m_openTips = base.transform.Find("OpenTips").gameObject;
            this.m_openTipsText = base.transform.Find("OpenTips/Text").GetComponent<Text>();
            this.m_lockObj = base.transform.Find("lock").gameObject;
		}

        private GameObject m_lockObj;
        private GameObject m_openTips;
        private Text m_openTipsText;

		protected override void OnSetData(object data)
		{
			ConfigStreetModeLine cInfo = data as ConfigStreetModeLine;
			ExtendFuncHelper.SetSprite(this.m_itembg, ResourceManager.LoadSprite("Main", cInfo.ModeBg), "");
			this.m_ruleName.text = cInfo.DisplayName;
			this.m_rulenum.text = cInfo.ModeNum;
			// Each call adds another handler to the rule button, and the closure shows the rule of
			// the row passed in that call.
			UGUIClickHandler.Get(this.m_btnRule).onPointerClick += delegate(GameObject param0, PointerEventData param1)
			{
				UIManager.ShowTipMulTextPanel(cInfo.ModeRule.Replace("\\n", "\n"), null, 610f, 440f);
			};
            if (!string.IsNullOrEmpty(cInfo.OpenTips))
            {
                ExtendFuncHelper.TrySetActive(this.m_openTips, true);
                m_openTipsText.text = cInfo.OpenTips.Replace("\\n", "\n");
            }
            else
            {
                ExtendFuncHelper.TrySetActive(this.m_openTips, false);
            }
            // timeOk covers both the weekday gate and the time windows; either can clear it.
            bool timeOk = true;
            if (cInfo.WeekLimit.Length > 0)
            {
                int weekday = (int)TimeUtil.GetNowTime().DayOfWeek;
                if (weekday == 0)
                {
                    weekday = 7;
                }
                if (Array.IndexOf<int>(cInfo.WeekLimit, weekday) == -1)
                {
                    timeOk = false;
                }
            }
            // Parses TimeLimit the same way as OnItemClickMode: ';' between windows, '#' between
            // start and end, HHMM values.
            if (!ExtendFuncHelper.IsNullOrEmpty(cInfo.TimeLimit))
            {
                string[] openTimes = cInfo.TimeLimit.Split(new char[]
			    {
				    ';'
			    });
                DateTime nowTime = TimeUtil.GetNowTime();
                for (int i = 0; i < openTimes.Length; i++)
                {
                    int startHour = int.Parse(openTimes[i].Split(new char[]
                    {
                        '#'
                    })[0]);
                    DateTime startTime = TimeUtil.GetTodayTime(startHour / 100, startHour % 100, 0);
                    int endHour = int.Parse(openTimes[i].Split(new char[]
                    {
                        '#'
                    })[1]);
                    DateTime endTime = TimeUtil.GetTodayTime(endHour / 100, endHour % 100, 0);
                    if (nowTime >= startTime && nowTime <= endTime)
                    {
                        timeOk = false;
                    }
                }
            }

            bool levelOk = true;
            if (cInfo.LevelLimit.Length > 0 && Global.knight.level < cInfo.LevelLimit[0])
            {
                levelOk = false;
            }
            // The lock overlay is shown unless both gates pass.
            if (timeOk && levelOk)
            {
                ExtendFuncHelper.TrySetActive(this.m_lockObj, false);
            }
            else
            {
                ExtendFuncHelper.TrySetActive(this.m_lockObj, true);
            }
		}
	}
}
