/*
 * Handles the client side of corps team matching, missions, mall and lottery through the
 * CorpsTeamManager singleton. The Req and Send methods build tos_ messages for NetClient.Send, and
 * the static Toc_ handlers store toc_ replies in the singleton's fields and update panels. Some
 * state spans a request and its reply: checkId is written by ReqTeamLeaderName and read by the
 * leader-name reply, and isLeaveByKick is set by ReqTeamLeave and cleared by the leave reply.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace 졶
{
	internal class CorpsTeamManager : Singleton<CorpsTeamManager>
	{
        public readonly float marchAddActiveScore = 100;

		public float reservedValue;

		public toc_corps_getlotterycounts lotteryCounts;

		public toc_corps_enter_mall mallInfo;

		public toc_corps_mission_data missionData;

        public toc_corps_team_info teamInfo;

        /// <summary>
        /// Item 5052 summed over all activeness reward tiers, and the part of it in tiers that are
        /// reached but unclaimed. Toc_corps_mission_data recomputes both from zero.
        /// </summary>
        public static int rewardItemTotal = 0;
        public static int rewardItemCanGet = 0;

		private static long checkId;

		private static Action cancelMatchAction;

		private static Action continueInviteAction;

		/// <summary>
		/// Stores the id in the static checkId so that the leader-name reply invites this player. A
		/// second call before that reply arrives replaces it.
		/// </summary>
		public void ReqTeamLeaderName(long playerId)
		{
			tos_corps_team_leader_name msg = new tos_corps_team_leader_name();
			msg.player_id = playerId;
			checkId = playerId;
			NetClient.Send(msg);
		}

		public void ReqTeamReady(bool ready)
		{
			NetClient.Send(new tos_corps_team_ready
			{
				ready = ready
			});
		}

		public void ReqTeamLeave(bool isKick = true)
		{
			isLeaveByKick = isKick;
			NetClient.Send(new tos_corps_team_leave());
		}

		public void ReqTeamKick(long playerId)
		{
			NetClient.Send(new tos_corps_team_kick
			{
				player_id = playerId
			});
		}

		public void ReqTeamAccept(long playerId, bool accept)
		{
			NetClient.Send(new tos_corps_team_accept
			{
				player_id = playerId,
				accept = accept
			});
		}

		public void ReqTeamInvite(long playerId)
		{
			NetClient.Send(new tos_corps_team_invite
			{
				player_id = playerId
			});
		}

        public void SendQueryTeamInfo()
		{
			NetClient.Send(new tos_corps_team_info());
		}

		public void ReqStartInstance()
		{
			NetClient.Send(new tos_corps_start_instance());
		}

        public void ReqCorpsActivenessReward(int reward_id)
		{
			NetClient.Send(new tos_corps_get_activeness_reward
			{
				reward_id = reward_id
			});
		}

        public void SendQueryCorpsMission()
		{
			NetClient.Send(new tos_corps_mission_data());
		}

		public void Reset()
		{
		}

		// mall
		public void ReqBuyMallBox(int boxId)
		{
			NetClient.Send(new tos_corps_buymallbox
			{
				box_id = boxId
			});
		}

		// mall
		public void ReqMallBid(int boxId, int mallId, int bidPrice)
		{
			NetClient.Send(new tos_corps_mallbid
			{
				box_id = boxId,
				mall_id = mallId,
				bid_price = bidPrice
			});
		}

		// lottery
		public void ReqLotteryCounts(bool open = false)
		{
			// With open set, the counts request goes first and the open-lottery request follows
			// right after it.
			NetClient.Send(new tos_corps_getlotterycounts());
			if (open)
			{
				NetClient.Send(new tos_corps_openlottery());
			}
		}

		// lottery
		public void ReqUseLottery()
		{
			NetClient.Send(new tos_corps_uselottery());
		}

		// lottery
		public void ReqBuyLotteryBox(int boxId)
		{
			NetClient.Send(new tos_corps_buylotterybox
			{
				box_id = boxId
			});
		}

		/// <summary>
		/// Returns early while no mission data has arrived. The value is 1 when the player is in a
		/// corps and some tier's activeness is reached while its ID is missing from rewarded_list,
		/// and 0 otherwise. For example, activeness 60 with tiers at 50 and 100 and nothing claimed
		/// gives 1.
		/// </summary>
		private void RefreshTaskRewardTip()
		{
			if (this.missionData == null)
			{
				return;
			}
			int tipValue = 0;
			if (CorpsDataManager.IsJoinCorps())
			{
				TDCorpsActivenessReward[] m_dataArr = ConfigManager.GetConfig<ConfigCorpsActivenessReward>().m_dataArr;
				if (m_dataArr != null && m_dataArr.Length > 0)
				{
					for (int i = 0; m_dataArr != null && i < m_dataArr.Length; i++)
					{
						TDCorpsActivenessReward tDCorpsActivenessReward = m_dataArr[i];
						if (this.missionData.activeness >= tDCorpsActivenessReward.Activeness)
						{
							bool rewarded = false;
							int[] rewarded_list = this.missionData.rewarded_list;
							foreach (int rewardedId in rewarded_list)
							{
								if (rewardedId == tDCorpsActivenessReward.ID)
								{
									rewarded = true;
									break;
								}
							}
							if (!rewarded)
							{
								tipValue = 1;
								break;
							}
						}
					}
				}
			}
			// The value is written to 젿.졶 under CorpsTaskReward only when it differs from what 젿.졶
			// returns for that key.
			if (tipValue != 젿.졶("CorpsTaskReward"))
			{
				젿.졶("CorpsTaskReward", tipValue, true);
			}
		}

		private static void Toc_corps_team_leave(toc_corps_team_leave rmo)
		{
			if (rmo.is_kick)
			{
				젌.졶().졶("Team Leader kicked you out of the room", default(Vector4), default(Vector2), 3, 1f);
			}
			else
			{
				젌.졶().졶("Left Corps Match team", default(Vector4), default(Vector2), 3, 1f);
			}
			if (UIManager.IsOpen<PanelCorpsMatch>())
			{
				UIManager.ShowPanel<PanelCorps>(null, true);
			}
			// Cleared after each leave reply, so the flag that ReqTeamLeave sets applies to one
			// leave only.
			isLeaveByKick = false;
		}

		private static void Toc_corps_team_invite(toc_corps_team_invite rmo)
		{
			젌.졶().졶("Invitation sent", default(Vector4), default(Vector2), 3, 1f);
		}

		private static void Toc_corps_team_accept(toc_corps_team_accept rmo)
		{
			if (rmo.accept)
			{
				UIManager.ShowPanel<PanelCorpsMatch>(null, true);
			}
		}

		private static void Toc_Corps_team_invite_info(toc_corps_team_invite_info rmo)
		{
			if (UIManager.IsBattle())
			{
				return;
			}
            var tip = string.Format("<color=#ff8e00>{0}</color> invited you to join Corps Match. \nTime: <color=#ff8e00>19:00~21:00 on each Friday and Saturday</color>", rmo.player_name);
			// The inviter id is copied into a local before the dialog opens. Join answers
			// ReqTeamAccept with true and Reject with false. During a battle nothing is shown.
			long id;
			id = rmo.player_id;
			UIManager.ShowTipPanel(tip, delegate()
			{
				Singleton<CorpsTeamManager>.Instance.ReqTeamAccept(id, true);
			}, delegate()
			{
				Singleton<CorpsTeamManager>.Instance.ReqTeamAccept(id, false);
			}, true, true, "Join", "Reject", 0f, 0, "Corps Match Invitation");
		}

		/// <summary>
		/// An empty or missing member list sends a team-create request and clears teamInfo instead
		/// of storing the reply. Otherwise the reply is stored and an open PanelCorpsMatch is
		/// refreshed. The matching tips panel is then shown while is_matching is set, or hidden
		/// once matching stops.
		/// </summary>
		private static void Toc_corps_team_info(toc_corps_team_info rmo)
		{
			if (rmo.list == null || rmo.list.Length == 0)
			{
				NetClient.Send(new tos_corps_team_create());
				Singleton<CorpsTeamManager>.Instance.teamInfo = null;
				return;
			}
			Singleton<CorpsTeamManager>.Instance.teamInfo = rmo;
			if (UIManager.IsOpen<PanelCorpsMatch>())
			{
				UIManager.GetPanel<PanelCorpsMatch>().UpdateInfo(rmo);
			}
			if (rmo.is_matching)
			{
				UIManager.PopPanel<PanelMatchingTips>(new object[]
				{
					rmo.list[0].id
				}, true, null, false, LayerType.Chat, true, 0.5f);
				// The tips panel gets a cancel action only when the first member's id equals 젟.젮졥.
				// That delegate is built once, reused after that, and sends ReqTeamReady(false).
				if (rmo.list[0].id == 젟.젮졥)
				{
					if (cancelMatchAction == null)
					{
						cancelMatchAction = delegate()
						{
							Singleton<CorpsTeamManager>.Instance.ReqTeamReady(false);
						};
					}
					PanelMatchingTips.CanCleFun = cancelMatchAction;
				}
			}
			else if (UIManager.IsOpen<PanelMatchingTips>())
			{
				// When matching stops with fewer than 5 members, the someone-left message appears
				// before the panel closes.
				if (rmo.list.Length < 5)
				{
					젌.졶().졶("Someone left. Matching ended.", default(Vector4), default(Vector2), 3, 1f);
				}
				UIManager.HidePanel<PanelMatchingTips>();
			}
		}

		// lottery
		private static void Toc_corps_getlotterycounts(toc_corps_getlotterycounts rmo)
		{
			Singleton<CorpsTeamManager>.Instance.lotteryCounts = rmo;
		}

		// mall
		private static void Toc_corps_enter_mall(toc_corps_enter_mall rmo)
		{
			Singleton<CorpsTeamManager>.Instance.mallInfo = rmo;
		}

		// task
		private static void Toc_corps_mission_data(toc_corps_mission_data rmo)
		{
			Singleton<CorpsTeamManager>.Instance.missionData = rmo;
			Singleton<CorpsTeamManager>.Instance.RefreshTaskRewardTip();
            // RefreshTaskRewardTip has already run on the new data and does not read these totals.
            // Example: tiers at activeness 50 giving 10 of item 5052 and at 100 giving 20, with
            // activeness 60 and nothing claimed, give a total of 30 with 10 claimable.
            rewardItemTotal = 0;
            rewardItemCanGet = 0;
			TDCorpsActivenessReward[] m_dataArr = ConfigManager.GetConfig<ConfigCorpsActivenessReward>().m_dataArr;
            for (int i = 0; i < m_dataArr.Length; i++)
			{
				var config = ConfigManager.GetConfig<ConfigReward>().GetLine(m_dataArr[i].Reward);
				if (config != null)
				{
					for (int j = 0; j < config.ItemList.Length; j++)
					{
						if (config.ItemList[j].ID == 5052)
						{
                            rewardItemTotal += config.ItemList[j].cnt;
							// A tier is claimable when its activeness is reached and its ID is
							// not in rewarded_list, as RefreshTaskRewardTip reads it.
							if (rmo.activeness >= m_dataArr[i].Activeness && Array.IndexOf(rmo.rewarded_list, m_dataArr[i].ID) < 0)
							{
                                rewardItemCanGet += config.ItemList[j].cnt;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Patches the stored mission data in place: it updates activeness and replaces the mission
		/// with the same id. When no data is stored, only the completion part runs.
		/// </summary>
		private static void Toc_corps_notify_mission(toc_corps_notify_mission rmo)
		{
			var mission = rmo.mission;
			if (Singleton<CorpsTeamManager>.Instance.missionData != null)
			{
				Singleton<CorpsTeamManager>.Instance.missionData.activeness = rmo.activeness;
				for (int i = 0; i < Singleton<CorpsTeamManager>.Instance.missionData.mission_list.Length; i++)
				{
					if (Singleton<CorpsTeamManager>.Instance.missionData.mission_list[i].id == mission.id)
					{
						Singleton<CorpsTeamManager>.Instance.missionData.mission_list[i] = mission;
						break;
					}
				}
			}

            // Status 2 builds a completion line from the config Desc, naming the finisher for type
            // 1 and the corps for other types, and passes it to 졮.졶 with CHAT_CHANNEL.CC_CORPS.
            // For type 1, if the finisher equals 젟.젮종.name, it also shows config.CorpsCoin of item
            // 5014.
            if (mission.status == 2)
            {
                var config = ConfigManager.GetConfig<ConfigCorpsMission>().GetLine(mission.id);
                string str = "";
                if (mission.type == 1)
                {
                    str = string.Format("{0} completed \"{1}\"", mission.finisher, config.Desc);
                }
                else
                {
                    str = string.Format("The Corps completed \"{0}\"", config.Desc);
                }

                졮.졶(str, CHAT_CHANNEL.CC_CORPS, null);
                if (mission.type == 1 && mission.finisher == 젟.젮종.name)
                {
                    PanelRewardItemTipsWithEffect.DoShow(new ItemInfo[] { new ItemInfo() { ID = 5014, cnt = config.CorpsCoin, day = 0 } }, false, LayerType.POP);
                }
                Singleton<CorpsTeamManager>.Instance.RefreshTaskRewardTip();
            }
		}

		/// <summary>
		/// Adds reward_id to rewarded_list only once: [1,2] with 2 stays [1,2], and [1,2] with 3
		/// becomes [1,2,3]. Nothing happens before mission data has arrived.
		/// </summary>
		private static void Toc_corps_get_activeness_reward(toc_corps_get_activeness_reward data)
		{
			if (Singleton<CorpsTeamManager>.Instance.missionData != null)
			{
				List<int> list = new List<int>(Singleton<CorpsTeamManager>.Instance.missionData.rewarded_list);
				bool isNew = true;
				if (list.Count > 0)
				{
					foreach (int a in list)
					{
						if (a == data.reward_id)
						{
							isNew = false;
							break;
						}
					}
				}
				if (isNew)
				{
					list.Add(data.reward_id);
				}
				Singleton<CorpsTeamManager>.Instance.missionData.rewarded_list = list.ToArray();
				Singleton<CorpsTeamManager>.Instance.RefreshTaskRewardTip();
			}
		}

		private static void Toc_corps_apply_enter(toc_corps_apply_enter rmo)
		{
			if (!rmo.is_preparing)
			{
                젌.졶().졶("Already sent the application.", default(Vector4), default(Vector2), 3, 1f);
			}
		}

		private static void Toc_corps_team_be_acceptd(toc_corps_team_be_acceptd rmo)
		{
			if (!rmo.accept)
			{
                var tip = string.Format("<color=#ffff00>{0}</color> rejected your Corps Match invitation", rmo.name);
				젌.졶().졶(tip, default(Vector4), default(Vector2), 3, 1f);
			}
		}

		/// <summary>
		/// A nonempty name asks for confirmation first. The reused delegate reads checkId when it
		/// is pressed, so it invites the id from the latest ReqTeamLeaderName call. An empty name
		/// invites at once.
		/// </summary>
		private static void Toc_corps_team_leader_name(toc_corps_team_leader_name rmo)
		{
			if (!string.IsNullOrEmpty(rmo.name))
			{
                var tip = string.Format("The target player is already in <color=#ff0000>{0}</color>. Continue to invite?", rmo.name);
				if (continueInviteAction == null)
				{
					continueInviteAction = delegate()
					{
						Singleton<CorpsTeamManager>.Instance.ReqTeamInvite(checkId);
					};
				}
                UIManager.ShowTipPanel(tip, continueInviteAction, null, true, true, null, null, 0f, 0, null);
				return;
			}
			Singleton<CorpsTeamManager>.Instance.ReqTeamInvite(checkId);
		}

		private static void Toc_corps_quit(toc_corps_quit rom)
		{
			젌.졶().졶("Left the corps", default(Vector4), default(Vector2), 3, 1f);
		}

		private static bool isLeaveByKick = false;
	}
}
