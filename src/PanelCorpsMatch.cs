/*
 * Runs the clan match lobby screen from team, corps and mission state. Init looks up the five
 * member slots, texts, buttons, three list grids and two pinned own-row renders, and InitEvent
 * then wires them, so Init must run first. Clicks become ready, leave and reward requests through
 * the CorpsTeamManager singleton and PlayerMissionData. OnShow fills the header, opens the invite
 * tab and refreshes both chests. UpdateInfo redraws slots and buttons from a team message and
 * rebuilds teamRoleId, which UpdateMemberList uses to group the invite list; UpdateList refreshes
 * whichever tab's toggle is on.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Clan match lobby panel. Team slots, invite, clan-ranking and member-ranking tabs, and the two
/// weekly mission chests are all drawn from CorpsTeamManager, CorpsDataManager and PlayerMissionData
/// state. Slot 0 of the team list is always treated as the captain.
/// </summary>
internal class PanelCorpsMatch : BasePanel
{
    public PanelCorpsMatch()
    {
        // Registers the prefab and the two icon atlases as preload resources, so the LoadSprite
        // calls in Init can resolve flag and emblem sprites.
        this.SetPanelPrefabPath("UI/Corps/PanelCorpsMatch");
        this.AddPreLoadRes("Atlas/Icon", EResType.Atlas, 0);
        this.AddPreLoadRes("Atlas/Crops", EResType.Atlas, 0);
        this.AddPreLoadRes("UI/Corps/PanelCorpsMatch", EResType.UI, 0);
    }

    public override void Init()
    {
        // The prefab is expected to hold exactly Render_0 to Render_4; a missing child makes Find
        // return null and the next line throw.
        int memberNum = 5;
        this.memberList = new ItemCorpsMatchMember[memberNum];
        for (int i = 0; i < memberNum; i++)
        {
            Transform member = this.m_tran.Find("memberContent/Render_" + i);
            this.memberList[i] = member.gameObject.AddMissingComponent<ItemCorpsMatchMember>();
            this.memberList[i].Awake();
            // Slot 0 is fixed as the captain slot here, and UpdateInfo keeps the same rule by
            // reading the captain from list index 0.
            if (i == 0)
            {
                this.memberList[i].ShowCaptain(true);
            }
            else
            {
                this.memberList[i].ShowCaptain(false);
            }
        }
        this.name_txt    = this.m_tran.Find("name_txt").GetComponent<Text>();
        this.score_txt   = this.m_tran.Find("score_txt").GetComponent<Text>();
        this.time_txt    = this.m_tran.Find("time_txt").GetComponent<Text>();
        this.win_txt_1   = this.m_tran.Find("win_txt_1").GetComponent<Text>();
        this.win_txt_4   = this.m_tran.Find("win_txt_4").GetComponent<Text>();
        this.reward_1    = this.m_tran.Find("reward_1").gameObject;
        this.reward_4    = this.m_tran.Find("reward_4").gameObject;
        this.leaveTeamBtn   = this.m_tran.Find("leaveTeamBtn").GetComponent<Button>();
        this.startMatchBtn  = this.m_tran.Find("startMatchBtn").GetComponent<Button>();
        this.stopMatchBtn   = this.m_tran.Find("stopMatchBtn").GetComponent<Button>();
        this.readyBtn       = this.m_tran.Find("readyBtn").GetComponent<Button>();
        this.cancleBtn      = this.m_tran.Find("cancleBtn").GetComponent<Button>();
        this.onlineNum_txt  = this.m_tran.Find("right/inviteList/onlineNum_txt").GetComponent<Text>();

        // The flag sprite name joins the corps panel style and colour numbers, so panel 3 with
        // colour 2 gives "f3_c2".
        string flagAtlas = "f" + CorpsDataManager.m_corpsData.logo_pannel.ToString() + "_c" + CorpsDataManager.m_corpsData.logo_color.ToString();
        this.m_tran.FindChild("logo/flag").GetComponent<Image>().SetSprite(ResourceManager.LoadSprite("Icon", flagAtlas), "");
        string biaozhiAtlas = "biaozhi_" + CorpsDataManager.m_corpsData.logo_icon.ToString();
        this.m_tran.FindChild("logo/biaozhi").GetComponent<Image>().SetSprite(ResourceManager.LoadSprite("Icon", biaozhiAtlas), "");
        // SetNativeSize runs after the sprite is set so the emblem takes that sprite's own pixel
        // size.
        this.m_tran.FindChild("logo/biaozhi").GetComponent<Image>().SetNativeSize();

        this.name_txt.text = CorpsDataManager.m_corpsData.name;
        this.inviteGrid = this.m_tran.Find("right/inviteList/invite/inviteContent").gameObject.AddComponent<DataGrid>();
        this.inviteGrid.SetItemRender(this.m_tran.Find("right/inviteList/invite/inviteContent/Render"), typeof(ItemCropsMatchInvite));
        
        this.corpsGrid = this.m_tran.Find("right/corpsList/list/listContent").gameObject.AddComponent<DataGrid>();
        this.corpsGrid.SetItemRender(this.m_tran.Find("right/corpsList/list/listContent/Render"), typeof(ItemCorpsMatchCorpsScore));
        
        this.scoreGrid = this.m_tran.Find("right/scoreList/list/listContent").gameObject.AddComponent<DataGrid>();
        this.scoreGrid.SetItemRender(this.m_tran.Find("right/scoreList/list/listContent/Render"), typeof(ItemCorpsMatchSelfScore));
        this.inviteList = this.m_tran.Find("right/inviteList").gameObject;
        this.corpsList  = this.m_tran.Find("right/corpsList").gameObject;
        this.scoreList  = this.m_tran.Find("right/scoreList").gameObject;
        this.toggleInvite   = this.m_tran.Find("right/grid/toggleInvite").GetComponent<Toggle>();
        this.toggleCorps    = this.m_tran.Find("right/grid/toggleCorps").GetComponent<Toggle>();
        this.toggleScore    = this.m_tran.Find("right/grid/toggleScore").GetComponent<Toggle>();

        // These two pinned renders sit outside the scrolling grids and show the player's own corps
        // rank and own member score.
        this.m_corpsRender = this.m_tran.Find("right/corpsList/m_corpsRender").gameObject.AddComponent<ItemCorpsMatchCorpsScore>();
        this.m_scoreRender = this.m_tran.Find("right/scoreList/m_scoreRender").gameObject.AddComponent<ItemCorpsMatchSelfScore>();
    }

    public override void InitEvent()
    {
        // 按钮事件
        UGUIClickHandler.Get(this.m_tran.Find("back")).onPointerClick = delegate(GameObject param0, PointerEventData param1)
        {
            // CancelReady only sends a request when myReady is true, so leaving while not ready
            // sends nothing.
            UIManager.ShowPanel<PanelCorps>();
            this.CancelReady();
        };
        UGUIClickHandler.Get(this.leaveTeamBtn).onPointerClick     = this.LeaveTeamClick;
        UGUIClickHandler.Get(this.startMatchBtn).onPointerClick    = this.StartMatchClick;
        UGUIClickHandler.Get(this.stopMatchBtn).onPointerClick     = delegate(GameObject param0, PointerEventData param1)
        {
            this.CancelReady();
        };
        UGUIClickHandler.Get(this.readyBtn).onPointerClick         = this.ReadyClick;
        UGUIClickHandler.Get(this.cancleBtn).onPointerClick        = this.CancleClick;
        UGUIClickHandler.Get(this.toggleInvite.gameObject).onPointerClick = delegate(GameObject param0, PointerEventData param1)
        {
            this.ShowTab(this.inviteList);
        };
        UGUIClickHandler.Get(this.toggleCorps.gameObject).onPointerClick  = delegate(GameObject param0, PointerEventData param1)
        {
            this.ShowTab(this.corpsList);
        };
        UGUIClickHandler.Get(this.toggleScore.gameObject).onPointerClick  = delegate(GameObject param0, PointerEventData param1)
        {
            this.ShowTab(this.scoreList);
        };
        // A chest already in GOTREWARD state only shows a tip; any other state sends a claim
        // request, and the result comes back through Toc_player_get_mission_reward.
        UGUIClickHandler.Get(this.reward_1).onPointerClick = ((GameObject param0, PointerEventData param1) =>
        {
            SyncMission mission = 졶.PlayerMissionData.singleton.GetMission(PanelCorpsMatch.Battle_Win_Mission);
            if (mission.m_status == SyncMission.MISSION_STATE.GOTREWARD)
            {
                TipsManager.Get().Show("Claimed", default(Vector4), default(Vector2), 3, 1f);
            }
            else
            {
                졶.PlayerMissionData.getMissionReward(PanelCorpsMatch.Battle_Win_Mission);
            }
        });
        // Returning null when the mission config line is missing lets the long-press handler show
        // no tip.
        MiniTipsManager.get(this.reward_1).miniTipsLongPressedDataFunc = ((GameObject param0) =>
        {
            ConfigMissionLine line = ConfigManager.GetConfig<ConfigMission>().GetLine(PanelCorpsMatch.Battle_Win_Mission);
            return (line == null) ? null : new MiniTipsData
            {
                name = "Chest Reward",
                dec = line.Desc
            };
        });
        UGUIClickHandler.Get(this.reward_4).onPointerClick = ((GameObject param0, PointerEventData param1) =>
        {
            SyncMission mission = 졶.PlayerMissionData.singleton.GetMission(PanelCorpsMatch.Battle_Mission);
            if (mission.m_status == SyncMission.MISSION_STATE.GOTREWARD)
            {
                TipsManager.Get().Show("Claimed", default(Vector4), default(Vector2), 3, 1f);
            }
            else
            {
                졶.PlayerMissionData.getMissionReward(PanelCorpsMatch.Battle_Mission);
            }
        });
        MiniTipsManager.get(this.reward_4).miniTipsLongPressedDataFunc = ((GameObject param0) =>
        {
            ConfigMissionLine line = ConfigManager.GetConfig<ConfigMission>().GetLine(PanelCorpsMatch.Battle_Mission);
            return (line == null) ? null : new MiniTipsData
            {
                name = "Chest Reward",
                dec = line.Desc
            };
        });

        // The chat panel is added as a child view of this panel.
        this.ShowView(this.AddView<PanelChat>());

        // Mission updates from the server call MissionDataUpdate so the chest texts and shading
        // follow claim results.
        this.AddEventListener("proxy_daily_mission_data_updated", this.MissionDataUpdate);

        UGUIClickHandler.Get(this.m_tran.Find("tips").gameObject).onPointerClick = delegate(GameObject param0, PointerEventData param1)
        {
            ConfigRuleIntro config = ConfigManager.GetConfig<ConfigRuleIntro>();
            ConfigRuleIntroLine line = config.GetLine("corps_match_tips");
            if (line != null)
            {
                // Config text stores line breaks as a literal backslash-n, which is turned into a
                // real newline before display.
                UIManager.ShowTipMulTextPanel(line.Content.Replace("\\n", "\n"), line.Title, 610f, 440f);
            }
        };
    }

    // Ui相关Item切换
    private void ShowTab(GameObject go)
    {
        // Only the previous tab is hidden; clicking the open tab again keeps it visible and still
        // resends its data request.
        if (this.lastTab != null && this.lastTab != go)
        {
            this.lastTab.TrySetActive(false);
        }
        this.lastTab = go;
        this.lastTab.TrySetActive(true);
        if (this.lastTab == this.inviteList)
        {
            this.toggleInvite.isOn = true;
            this.toggleCorps.isOn = false;
            this.toggleScore.isOn = false;
            // The invite and score tabs both send tos_corps_get_data, and the refresh that follows
            // goes through UpdateList to the matching builder.
            NetManager.Send(new tos_corps_get_data());
        }
        else if (this.lastTab == this.corpsList)
        {
            this.toggleInvite.isOn = false;
            this.toggleCorps.isOn = true;
            this.toggleScore.isOn = false;
            // Asking for 100 corps matches the m_iQueue <= 100 cut in UpdateCorpsList.
            CorpsDataManager.GetCorpsListNum = 100;
            CorpsDataManager.m_iCurCorpsListType = 2;
            CorpsDataManager.ReLoadCorpsList();
        }
        else if (this.lastTab == this.scoreList)
        {
            this.toggleInvite.isOn = false;
            this.toggleCorps.isOn = false;
            this.toggleScore.isOn = true;
            NetManager.Send(new tos_corps_get_data());
        }
    }

    private void CancleClick(GameObject target, PointerEventData eventData)
    {
        // The cancel request is skipped while the team is matching, which matches UpdateInfo
        // graying out cancleBtn in that state.
        if (!Singleton<졶.CorpsTeamManager>.Instance.teamInfo.is_matching)
        {
            Singleton<졶.CorpsTeamManager>.Instance.ReqTeamReady(false);
        }
    }

    private void ReadyClick(GameObject target, PointerEventData eventData)
    {
        // Outside the activity window the click does nothing.
        int iAcvType = ActivityId.CORPS_MATCH_ID;
        bool corpsMatchOpen = ActivityFrameDataManager.isInEventTime(iAcvType);
        if (corpsMatchOpen)
        {
            // Joining here is refused while the player is in an ordinary team; the prompt only
            // sends tos_team_leave and returns, so the player must click Ready again afterwards.
            if (TeamModel.EnteredTeam())
            {
                UIManager.ShowTipPanel("Please leave the team first and then you can join Corps Match. \nContinue?", delegate
                {
                    NetManager.Send(new tos_team_leave
                    {
                        msg = ""
                    });
                }, null, true, true, null, null, 0f, 0, null);
                return;
            }
            Singleton<졶.CorpsTeamManager>.Instance.ReqTeamReady(true);
        }
    }

    private void StartMatchClick(GameObject target, PointerEventData eventData)
    {
        SyncMission mission = 졶.PlayerMissionData.singleton.GetMission(PanelCorpsMatch.Battle_Mission);
        // The weekly limit is read from the join mission: with a config count of 5 and 5 done, the
        // click only shows the limit tip.
        if (mission.m_doneCount >= mission.m_configCount)
        {
            TipsManager.Get().Show("Already ran out of the chance this week", default(Vector4), default(Vector2), 3, 1f);
        }
        else
        {
            if (TeamModel.EnteredTeam())
            {
                UIManager.ShowTipPanel("Please leave the team first and then you can join Corps Match. \nContinue?", delegate
                {
                    NetManager.Send(new tos_team_leave
                    {
                        msg = ""
                    });
                }, null, true, true, null, null, 0f, 0, null);
            }
            else if (this.memberAllReady)
            {
                // When the team counts as all ready, the matching tips panel opens first and its
                // cancel callback withdraws the ready flag, then the ready request is sent.
                UIManager.PopPanel<PanelMatchingTips>(null, false, null, false, LayerType.Chat);
                PanelMatchingTips.CanCleFun = delegate
                {
                    Singleton<졶.CorpsTeamManager>.Instance.ReqTeamReady(false);
                };
                Singleton<졶.CorpsTeamManager>.Instance.ReqTeamReady(true);
            }
            else
            {
                Singleton<졶.CorpsTeamManager>.Instance.ReqTeamReady(true);
            }
        }
    }

    private void LeaveTeamClick(GameObject target, PointerEventData eventData)
    {
        UIManager.ShowTipPanel("Leave the team?", delegate
        {
            // The confirm callback sends the leave request only after the player agrees.
            Singleton<졶.CorpsTeamManager>.Instance.ReqTeamLeave(true);
        }, null, true, true, null, null, 0f, 0, null);
    }

    public override void OnShow()
    {
        // This flag is set while the panel is shown and cleared in OnHide.
        CorpsDataManager.m_bGetCorpsList = true;
        // Team info can still be null on first open; slots and buttons then keep their previous
        // state until UpdateInfo is called.
        if (Singleton<졶.CorpsTeamManager>.Instance.teamInfo != null)
        {
            this.UpdateInfo(Singleton<졶.CorpsTeamManager>.Instance.teamInfo);
        }
        this.score_txt.text = "<color=#ff9a00>Corps Score</color> " + CorpsDataManager.m_corpsData.score;
        // Remaining matches are the weekly config limit minus the player's used count, so a limit
        // of 10 with 3 used shows 7.
        this.time_txt.text = "<color=#ff9a00>Remaining this week</color> " + (ConfigMisc.GetInt("week_corps_match_times") - RoleDataManager.roleInfo.week_corps_match);
        this.ShowTab(this.inviteList);
        this.MissionDataUpdate();
    }

    private void MissionDataUpdate()
    {
        SyncMission mission = 졶.PlayerMissionData.singleton.GetMission(PanelCorpsMatch.Battle_Win_Mission);
        // Index 0 is the done count and index 1 the target, so 2 wins of 5 shows "Win 5 Corps
        // Matches (2 / 5)".
        this.win_txt_1.text = string.Format("Win {1} Corps Matches \n({0} / {1})", mission.m_doneCount, mission.m_configCount);
        // DONE shows the chest in colour with no mark, GOTREWARD shows colour plus the received
        // mark, and every other state grays the chest.
        if (mission.m_status == SyncMission.MISSION_STATE.DONE)
        {
            Util.SetGoGrayShader(this.reward_1, false);
            this.reward_1.transform.Find("recieve").gameObject.TrySetActive(false);
        }
        else if (mission.m_status == SyncMission.MISSION_STATE.GOTREWARD)
        {
            Util.SetGoGrayShader(this.reward_1, false);
            this.reward_1.transform.Find("recieve").gameObject.TrySetActive(true);
        }
        else
        {
            Util.SetGoGrayShader(this.reward_1, true);
            this.reward_1.transform.Find("recieve").gameObject.TrySetActive(false);
        }
        // The join chest reuses the same variable and the same three-state display rules as the
        // win chest.
        mission = 졶.PlayerMissionData.singleton.GetMission(PanelCorpsMatch.Battle_Mission);
        this.win_txt_4.text = string.Format("Join {1} Corps Matches \n({0} / {1})", mission.m_doneCount, mission.m_configCount);
        if (mission.m_status == SyncMission.MISSION_STATE.DONE)
        {
            Util.SetGoGrayShader(this.reward_4, false);
            this.reward_4.transform.Find("recieve").gameObject.TrySetActive(false);
        }
        else if (mission.m_status == SyncMission.MISSION_STATE.GOTREWARD)
        {
            Util.SetGoGrayShader(this.reward_4, false);
            this.reward_4.transform.Find("recieve").gameObject.TrySetActive(true);
        }
        else
        {
            Util.SetGoGrayShader(this.reward_4, true);
            this.reward_4.transform.Find("recieve").gameObject.TrySetActive(false);
        }
    }

    public override void Update()
    {
    }

    public override void OnBack()
    {
    }

    public override void OnDestroy()
    {
    }

    public override void OnHide()
    {
        // Clears the flag set in OnShow.
        CorpsDataManager.m_bGetCorpsList = false;
    }

    internal void UpdateInfo(toc_corps_team_info rmo)
    {
        // All flags and the role id list are reset on every call, so no state from an earlier team
        // message carries over.
        this.isMyCaptain = false;
        this.memberAllReady = true;
        this.myReady = false;
        bool corpsMatchOpen = false;
        this.teamRoleId.Clear();
        for (int i = 0; i < this.memberList.Length; i++)
        {
            // Slots past the end of the message list are cleared with null; with 3 members, slots
            // 3 and 4 become empty.
            if (rmo.list.Length > i)
            {
                this.memberList[i].SetData(rmo.list[i]);
                this.teamRoleId.Add(rmo.list[i].id);
                if (rmo.list[i].id == PlayerSystem.roleId)
                {
                    // myReady comes from the player's own entry wherever it sits, and drives which
                    // buttons show below.
                    this.myReady = rmo.list[i].ready;
                }
                if (i == 0)
                {
                    // isMyCaptain is set while handling slot 0, before slots 1 to 4 are handled,
                    // so their kick buttons see the right value; reordering the loop would break
                    // this.
                    this.isMyCaptain = (rmo.list[i].id == PlayerSystem.roleId);
                }
                else
                {
                    this.memberList[i].ShowKickBtn(this.isMyCaptain);
                }
            }
            else
            {
                this.memberList[i].SetData(null);
            }
        }

        DateTime tempTime = TimeUtil.GetNowTime();
        corpsMatchOpen = ActivityFrameDataManager.isInEventTime(ActivityId.CORPS_MATCH_ID);
        // The captain gets start and stop buttons, which swap on myReady; other members get ready
        // and cancel, which swap the same way.
        if (this.isMyCaptain)
        {
            this.leaveTeamBtn.gameObject.TrySetActive(true);
            this.startMatchBtn.gameObject.TrySetActive(!this.myReady);
            this.stopMatchBtn.gameObject.TrySetActive(this.myReady);
            this.readyBtn.gameObject.TrySetActive(false);
            this.cancleBtn.gameObject.TrySetActive(false);

            // 不是当前活动 || 队人都准备好了的情况下才可以开始匹配
            Util.SetGoGrayShader(this.startMatchBtn.gameObject, !corpsMatchOpen || !this.memberAllReady);
            // Turning the Button component off stops clicks on startMatchBtn, while the gray
            // shader only changes its look.
            this.startMatchBtn.enabled = (corpsMatchOpen && this.memberAllReady);
        }
        else
        {
            this.leaveTeamBtn.gameObject.TrySetActive(true);
            this.startMatchBtn.gameObject.TrySetActive(false);
            this.stopMatchBtn.gameObject.TrySetActive(false);
            this.readyBtn.gameObject.TrySetActive(!this.myReady);
            this.cancleBtn.gameObject.TrySetActive(this.myReady);

            // 不是当前活动 || 队长发起匹配以后，再次点击需处于灰色状态
            Util.SetGoGrayShader(this.readyBtn.gameObject, !corpsMatchOpen);
            this.readyBtn.enabled = corpsMatchOpen;
            // While the team is matching, members cannot withdraw; CancleClick checks the same
            // flag.
            Util.SetGoGrayShader(this.cancleBtn.gameObject, rmo.is_matching);
            this.cancleBtn.enabled = !rmo.is_matching;
        }
        // Called last because the invite list groups members using the teamRoleId list rebuilt
        // above.
        this.UpdateMemberList();
    }

    public void UpdateMemberList()
    {
        if (Singleton<졶.CorpsTeamManager>.Instance.teamInfo == null)
        {
            return;
        }
        // Members are split into four groups and joined in this order: online and free, already in
        // the team, in a fight, then offline.
        int onlineNum = 0;
        List<p_corps_member_toc> temp1 = new List<p_corps_member_toc>();
        List<p_corps_member_toc> temp2 = new List<p_corps_member_toc>();
        List<p_corps_member_toc> temp3 = new List<p_corps_member_toc>();
        List<p_corps_member_toc> temp4 = new List<p_corps_member_toc>();
        for (int i = 0; i < CorpsDataManager.m_MemList1.Count; i++)
        {
            // A member counts as online when handle is non-zero; with 4 members of whom 3 have a
            // handle, the label reads "3/4".
            if (CorpsDataManager.m_MemList1[i].handle != 0)
            {
                onlineNum++;
            }
            // Team membership is checked first, so a team member who is also fighting or offline
            // stays in the team group.
            if (this.teamRoleId.Contains(CorpsDataManager.m_MemList1[i].id))
            {
                temp2.Add(CorpsDataManager.m_MemList1[i]);
            }
            else if (CorpsDataManager.m_MemList1[i].fight)
            {
                temp3.Add(CorpsDataManager.m_MemList1[i]);
            }
            else if (CorpsDataManager.m_MemList1[i].handle != 0)
            {
                temp1.Add(CorpsDataManager.m_MemList1[i]);
            }
            else
            {
                temp4.Add(CorpsDataManager.m_MemList1[i]);
            }
        }
        temp1.AddRange(temp2);
        temp1.AddRange(temp3);
        temp1.AddRange(temp4);
        this.onlineNum_txt.text = onlineNum + "/" + CorpsDataManager.m_MemList1.Count;
        this.inviteGrid.Data = temp1.ToArray();
    }

    public void UpdateScoreMemberList()
    {
        // This sorts the shared CorpsDataManager.m_MemList1 in place by score, highest first.
        // Any other reader of that list sees the new order afterwards.
        CorpsDataManager.m_MemList1.Sort((p_corps_member_toc a, p_corps_member_toc b) => b.score - a.score);
        List<CorpsSelefScoreData> list = new List<CorpsSelefScoreData>();
        for (int i = 0; i < CorpsDataManager.m_MemList1.Count; i++)
        {
            // Rank is the position after the sort, so scores 80, 50 and 30 get ranks 1, 2 and 3;
            // List.Sort is not stable, so equal scores get consecutive ranks in no fixed order.
            CorpsSelefScoreData data = new CorpsSelefScoreData();
            data.data = CorpsDataManager.m_MemList1[i];
            data.rank = (i + 1);
            // The player's own row also fills the pinned score render; if the player is not in the
            // list, that render keeps its old data.
            if (CorpsDataManager.m_MemList1[i].id == PlayerSystem.roleId)
            {
                this.m_scoreRender.SetData(data);
            }
            list.Add(data);
        }
        this.scoreGrid.Data = list.ToArray();
    }

    public void UpdateCorpsList()
    {
        List<BaseCorpsData> temp = new List<BaseCorpsData>();
        List<BaseCorpsData> newData = new List<BaseCorpsData>();
        BaseCorpsData selfData = null;
        // Corps lists from every entry in m_dicCorps are merged into one list before filtering.
        foreach (List<BaseCorpsData> data in CorpsDataManager.m_dicCorps.Values)
        {
            temp.AddRange(data);
        }
        for (int i = 0; i < temp.Count; i++)
        {
            // Only corps with a queue position of 100 or less are listed, sorted ascending so
            // position 1 comes first.
            if (temp[i].m_iQueue <= 100)
            {
                newData.Add(temp[i]);
            }
            // The player's own corps is searched over the whole merged list, so it is found even
            // when ranked past 100; if it appears more than once, the last match is used.
            if (temp[i].corps_id == CorpsDataManager.m_corpsData.corps_id)
            {
                selfData = temp[i];
            }
        }
        newData.Sort((BaseCorpsData a, BaseCorpsData b) => a.m_iQueue - b.m_iQueue);
        this.corpsGrid.Data = newData.ToArray();
        if (selfData != null)
        {
            this.m_corpsRender.SetData(selfData);
        }
        else
        {
            this.m_corpsRender.SetData(CorpsDataManager.m_corpsData);
            // When the own corps is absent from the loaded lists, the pinned row shows the
            // player's corps data with rank 0.
            this.m_corpsRender.SetRank(0);
        }
    }

    public void UpdateList()
    {
        // The chosen refresh follows the toggles set by ShowTab; when neither the invite nor the
        // corps toggle is on, the score list is refreshed.
        if (this.toggleInvite.isOn)
        {
            this.UpdateMemberList();
        }
        else if (this.toggleCorps.isOn)
        {
            this.UpdateCorpsList();
        }
        else
        {
            this.UpdateScoreMemberList();
        }
    }

    private void Toc_corps_team_ready(toc_corps_team_ready toc)
    {
        // Only members' ready and cancel buttons are swapped here; the captain's buttons change
        // only through UpdateInfo.
        if (!this.isMyCaptain)
        {
            this.readyBtn.gameObject.TrySetActive(!toc.ready);
            this.cancleBtn.gameObject.TrySetActive(toc.ready);
        }
    }

    private void Toc_player_get_mission_reward(toc_player_get_mission_reward data)
    {
        int missionId = data.mission_id;
        // The message's mission id is mapped to its reward id, and that reward config line gives
        // the item list shown in the popup.
        ConfigRewardLine confRewardLine = ConfigManager.GetConfig<ConfigReward>().GetLine(졶.PlayerMissionData.singleton.GetMissionRewardId(missionId));
        PanelRewardItemTipsWithEffect.DoShow(confRewardLine.ItemList, false, LayerType.POP);
    }

    public void CancelReady()
    {
        if (this.myReady)
        {
            Singleton<졶.CorpsTeamManager>.Instance.ReqTeamReady(false);
        }
    }

    /// <summary>
    /// Five member slot items, with index 0 being the captain slot.
    /// </summary>
    private ItemCorpsMatchMember[] memberList;
    private Text name_txt;
    private Text score_txt;
    private Text time_txt;
    private Text win_txt_1;
    private Text win_txt_4;
    private GameObject reward_1;
    private GameObject reward_4;
    private Button leaveTeamBtn;
    private Button startMatchBtn;
    private Button stopMatchBtn;
    private Button readyBtn;
    private Button cancleBtn;
    private Text onlineNum_txt;
    private DataGrid inviteGrid;
    private DataGrid corpsGrid;
    private DataGrid scoreGrid;
    private GameObject inviteList;
    private GameObject corpsList;
    private GameObject scoreList;
    private Toggle toggleInvite;
    private Toggle toggleCorps;
    private Toggle toggleScore;
    private ItemCorpsMatchCorpsScore m_corpsRender;
    private ItemCorpsMatchSelfScore m_scoreRender;
    private bool isMyCaptain;
    /// <summary>
    /// Checked by StartMatchClick to decide whether the matching tips panel opens before the ready
    /// request.
    /// </summary>
    private bool memberAllReady;
    private bool myReady;
    /// <summary>
    /// The tab GameObject ShowTab opened last, so the next ShowTab call can hide it.
    /// </summary>
    private GameObject lastTab;
    /// <summary>
    /// Mission id for the win chest, reward_1.
    /// </summary>
    private static int Battle_Win_Mission = 6000;
    /// <summary>
    /// Mission id for the join chest, reward_4, also used by StartMatchClick for the weekly limit.
    /// </summary>
    private static int Battle_Mission = 6001;
    /// <summary>
    /// Role ids of the current team, rebuilt by UpdateInfo and used by UpdateMemberList to group
    /// team members together.
    /// </summary>
    private List<long> teamRoleId = new List<long>();
}
