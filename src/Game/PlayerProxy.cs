/*
 * Keeps the local player's state in static fields and links it to the server. Request methods send
 * tos_ messages through NetLayer. Private Toc_ methods take incoming toc_ messages, store them in
 * roleData, buffList, tagList and the other fields, and then raise GameDispatcher events such as
 * "mainplayer_info_change" so listeners can reread the state. Toc_login_select must run before
 * anything else, because it sets playerId and roleData, and many members read roleData without a
 * null check. Server ids are unpacked from player ids with one bit layout, which CurrentServerId,
 * GetServerId, GetServerShortName and GetServerName all share.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
namespace Game
{
	static class PlayerProxy
	{
		/// <summary>
		/// Player id received at login. It also packs the server id: the low 4 bits hold a width
		/// minus one, and the bits of that width just above them hold the server id (see
		/// GetServerId).
		/// </summary>
		public static long playerId;

		/// <summary>
		/// Score-title rank for the last known honor value, stored as range * 100 + Star. The
		/// "honor" attribute update compares the new key against it to detect an upgrade.
		/// </summary>
		private static int scoreTitleKey;

		/// <summary>
		/// Set to true when an honor update moves the player to a higher score-title key. This
		/// class only sets it and never clears it.
		/// </summary>
		public static bool isScoreTitleUpgraded;

		/// <summary>
		/// Recharge ids that the server reports as already bought, each mapped to 1. Every recharge
		/// info message rebuilds it from scratch.
		/// </summary>
		private static Dictionary<int, int> rechargeRecords = new Dictionary<int, int>();

		public static RoleData roleData;

		public static int customValue1;

		public static int customValue2;

		public static toc_player_survival_data survivalData;

		public static toc_player_default_fight_roles.role[] defaultFightRoles;

		public static toc_player_buff_list.buff[] buffList;

		public static CDict extraData;

		/// <summary>
		/// 默认角色性别
		/// </summary>
		private static int heroSex;

		public static toc_player_hero_degree heroDegreeData;

		public static toc_player_hero_degree lastHeroDegreeData;

		/// <summary>
		/// Id of the timer for a pending delayed match request, or -1 when there is none. The timer
		/// callback resets it to -1 when it fires.
		/// </summary>
		public static int matchTimerId = -1;

		private static ConfigRoleName roleNameConfig;

		public static bool openedCareerForCredit;

		/// <summary>
		/// True when the VIP level computed from vounch_cost at login is above the stored
		/// vip_level. In that case the next vip_level raise dispatches a recover event instead of a
		/// change event.
		/// </summary>
		public static bool vipLevelPendingRecover;

		/// <summary>
		/// Level before the latest level-up if auto play was running at that moment, otherwise 0.
		/// </summary>
		public static int autoPlayOldLevel;

		private static int reservedIndex;

		/// <summary>
		/// Null until the first tag list message arrives. Later tag updates edit or append entries
		/// in place.
		/// </summary>
		public static List<toc_player_tag_list.p_tag> tagList;

		public static int loginTimeStamp;

		public static int loginMarkerA;

		public static int loginMarkerB;

		/// <summary>
		/// Reason code and message from the last close-agent message; they stay 0 and empty until
		/// one arrives.
		/// </summary>
		internal static int closeAgentReason = 0;

		internal static string closeAgentMessage = "";

		/// <summary>
		/// Current and total credit as last reported by the server; both start at 0.
		/// </summary>
		internal static int credit = 0;

		internal static int totalCredit = 0;

		/// <summary>
		/// 玩家当前服务器id
		/// </summary>
		/// <value>The server identifier.</value>
		public static int CurrentServerId
		{
			// Same decoding as GetServerId, applied to the player's own playerId.
			get
			{
				int width = ((int)playerId & 15) + 1;
				long serverId = (playerId >> 4) & ((1 << width) - 1);
				return (int)serverId;
			}
		}

		public static string GetChannelServerName(string nickName, int id)
		{
			return "";
		}

		public static int GetServerId(long uid)
		{
			// The width is the low 4 bits plus one, so 1 to 16 bits, and the server id is the
			// field of that width sitting just above those 4 bits. Example: uid 83 (binary 101
			// 0011) has low bits 3, so the width is 4; 83 >> 4 is 5, and 5 masked with 15 gives
			// server id 5.
			int width = ((int)uid & 15) + 1;
			long serverId = (uid >> 4) & ((1 << width) - 1);
			return (int)serverId;
		}

		/// <summary>
		/// 判断玩家是否与自己不在同一服务器
		/// </summary>
		internal static bool IsCrossServerPlayer(long player_id)
		{
			// Both ids go through the same decoding, so two ids with the same server field count
			// as the same server even when their other bits differ.
			int otherServerId = GetServerId(player_id);
			int ownServerId = GetServerId(playerId);
			return otherServerId != ownServerId;
		}

		/// <summary>
		/// 获取服务器简称
		/// </summary>
		/// <returns>The cross server.</returns>
		/// <param name="uid">玩家的playerId</param>
		public static string GetServerShortName(long uid)
		{
			// Scans GlobalConfig.serverlist for the first entry whose "id" equals the decoded
			// server id and returns its "shortName". If that name is empty it falls back to the
			// server id as text. If no entry matches, the result stays the empty string.
			int width = (int)uid & 15;
			width += 1;
			long serverId = (uid >> 4) & ((1 << width) - 1);

			string name = "";

			CDict[] dicts = GlobalConfig.serverlist;
			for (int i = 0; i < dicts.Length; i++)
			{
				if (dicts[i].Int("id") == serverId)
				{
					if (!string.IsNullOrEmpty(dicts[i].Str("shortName", "")))
					{
						name = dicts[i].Str("shortName", "");
						break;
					}
					else
					{
						name = serverId.ToString();
						break;
					}
				}
			}
			return name;
		}

		/// <summary>
		/// 获取完整服务器名称
		/// </summary>
		/// <returns>The server name.</returns>
		/// <param name="uid">Uid.</param>
		public static string GetServerName(long uid)
		{
			// Same lookup as GetServerShortName, but reads the full "name" field. An unmatched id
			// also yields an empty string.
			int width = (int)uid & 15;
			width += 1;
			long serverId = (uid >> 4) & ((1 << width) - 1);
			string name = "";
			CDict[] dicts = GlobalConfig.serverlist;
			for (int i = 0; i < dicts.Length; i++)
			{
				if (dicts[i].Int("id") == serverId)
				{
					if (!string.IsNullOrEmpty(dicts[i].Str("name", "")))
					{
						name = dicts[i].Str("name", "");
						break;
					}
					else
					{
						name = serverId.ToString();
						break;
					}
				}
			}
			return name;
		}

		/// <summary>
		/// Adds a server prefix only in a cross-server channel, and only when the flag for this
		/// kind of id is on: negative uids check IsAiFakeCrossServerName, all others check
		/// IsRoleCrossServerName. Example: short name "S5" and name "Bob" give "[S5]Bob". An empty
		/// short name leaves the name unchanged.
		/// </summary>
		public static string GetDisplayName(string name, long uid)
		{
			if (!Driver.IsCrossServerChannel())
			{
				return name;
			}
			if ((uid < 0 && !Driver.IsAiFakeCrossServerName()) || (uid >= 0 && !Driver.IsRoleCrossServerName()))
			{
				return name;
			}
			string serverName = GetServerShortName(uid);
			if (string.IsNullOrEmpty(serverName))
			{
				return name;
			}
			return string.Format("[{0}]{1}", serverName, name);
		}

		public static void ChangeNickname(string name)
		{
			// The filtered text is sent and also written to roleData right away, so the local nick
			// matches what the server received without waiting for a reply.
			name = Common.WordFilter.ReplaceWord(name);
			NetLayer.Send(new tos_player_change_nickname
			{
				nick = name
			});
			if (roleData != null)
			{
				roleData.nick_name = name;
			}
		}

		#region [proto from server]

		/// <summary>
		/// Stores the player id and role data, then seeds scoreTitleKey from the current honor so
		/// that later honor updates flag only real upgrades. It also stamps the login time and
		/// resets both login markers to -1.
		/// </summary>
		private static void Toc_login_select(toc_login_select proto)
		{
			if (SdkManager.Enable)
			{
				SdkManager.RoleLoginlog(proto.data.name);
			}
			playerId = proto.id;
			roleData = proto.data;
			if (SdkManager.Enable && roleData.level >= SdkManager.CurrentSdk.ShowAssistantLevel)
			{
				SdkManager.ShowAssistant();
			}
			ConfigScoreTitle scoreTitleConfig = ConfigManager.GetConfig<ConfigScoreTitle>();
			TDScoreTitle titleTDConfig = scoreTitleConfig.GetTitleByScore(roleData.honor);
			if (titleTDConfig != null)
			{
				scoreTitleKey = titleTDConfig.range * 100 + titleTDConfig.Star;
			}

			loginTimeStamp = TimeUtil.GetNowTimeStamp();
			loginMarkerA = -1;
			loginMarkerB = -1;

			// Asks the server for the "fight_stat" attribute. SendAttribute leaves out the value
			// because none is given.
			SendAttribute("fight_stat");

			// If the VIP level earned from vounch_cost is above the stored vip_level, the next
			// vip_level raise in Toc_player_attribute is treated as a recovery.
			int vipLevel = ConfigManager.GetConfig<ConfigVip>().GetNowLevel(roleData.vounch_cost);
			if (vipLevel > roleData.vip_level)
			{
				vipLevelPendingRecover = true;
			}
			else
			{
				vipLevelPendingRecover = false;
			}

			const string FILE_NAME = "dba-info";
			// Writes the player id as ASCII text to "dba-info" under the app's persistent data
			// path, replacing any earlier content.
			string path = UnityEngine.Application.persistentDataPath + "/" + FILE_NAME;
			System.IO.File.WriteAllText(path, playerId.ToString(), System.Text.Encoding.ASCII);

		}

		/// <summary>
		/// Returns true only when roleData is set, type is one of the eleven listed currencies, and
		/// that balance is at least amount; every other type returns false. Example: with 50 coins,
		/// amount 50 gives true and amount 51 gives false.
		/// </summary>
		public static bool HasEnoughMoney(int amount, EnumMoneyType type)
		{
			bool flag = false;
			if (roleData != null)
			{
				if (type == EnumMoneyType.COIN && roleData.coin >= amount
				   || (type == EnumMoneyType.MEDAL && roleData.medal >= amount
					   || (type == EnumMoneyType.CORPS_COIN && roleData.corps_coin >= amount
						   || (type == EnumMoneyType.DIAMOND && roleData.diamond >= amount
							   || (type == EnumMoneyType.EVENTCOIN_002 && roleData.eventcoin_002 >= amount
								   || (type == EnumMoneyType.CASH && roleData.cash >= amount
									   || (type == EnumMoneyType.ACTIVE_COIN && roleData.active_coin >= amount
										   || (type == EnumMoneyType.RUNE_CHIP && roleData.rune_chip >= amount
											   || (type == EnumMoneyType.VOUNCH && roleData.vounch >= amount
												   || type == EnumMoneyType.QUIZ && roleData.quiz >= amount
												   || type == EnumMoneyType.SHAREDCOIN && roleData.sharedcoin >= amount
												   )))))))))
				{
					flag = true;
				}
			}
			return flag;
		}

		/// <summary>
		/// Returns the balance check result and opens a tip panel when the balance is short. An
		/// empty msg is replaced by a text chosen per currency, and every unlisted type gets the
		/// voucher top-up text. The button label and confirm action are filled in only when no
		/// onConfirm was given: coin and medal open PanelMain2, and all other types open the
		/// recharge panel. When the caller supplies onConfirm, the caller's okBtnTxt is kept.
		/// </summary>
		public static bool CheckMoney(int amount, EnumMoneyType type, string msg, Action onConfirm = null, Action onCancel = null, bool showCancelButton = true, bool isHtml = false, string okBtnTxt = null, string cancelBtnTxt = null)
		{
			bool flag = HasEnoughMoney(amount, type);
			if (!flag)
			{
				if (string.IsNullOrEmpty(msg))
				{
					if (type == EnumMoneyType.COIN)
					{
						msg = "Not enough Hero Coins. Share to get Hero Coins fast.";
					}
					else if (type == EnumMoneyType.MEDAL)
					{
						msg = "Not enough Honor. Join battles to quickly earn Honor.";
					}
					else if (type == EnumMoneyType.CORPS_COIN)
					{
						msg = "Not enough C-Coins. Donate to earn C-Coins.";
					}
					else if (type == EnumMoneyType.QUIZ)
					{
						msg = "Not enough Quiz Coins. Finish event quests to get Quiz Coins.";

					}
					else
					{
						msg = "Insufficient Vouchers. Top up now?";
					}
				}
				if (onConfirm == null)
				{
					if (type == EnumMoneyType.COIN)
					{
						okBtnTxt = "Go to Fight";
						onConfirm = delegate
						{
							UIManager.ShowPanel<PanelMain2>();
						};
					}
					else if (type == EnumMoneyType.MEDAL)
					{
						okBtnTxt = "Go to Fight";
						onConfirm = delegate
						{
							UIManager.ShowPanel<PanelMain2>();
						};
					}
					else
					{
						okBtnTxt = "Top-up";
						onConfirm = delegate
						{
							UIManager.PopPanel<PanelRecharge>(null, false, null, false, LayerType.POP, false, 0.5f);
						};
					}
				}
				UIManager.ShowTipPanel(msg, onConfirm, onCancel, showCancelButton, isHtml, okBtnTxt, cancelBtnTxt);
			}
			return flag;
		}

		/// <summary>
		/// Runs callback at once for non-diamond types or when diamonds are enough. Otherwise the
		/// shortfall is priced in vouchers. Example: amount 100 with 60 diamonds gives dif 40. If
		/// at least 40 vouchers are held, a confirm panel offers to use them and runs callback on
		/// confirm. If not, the panel offers the recharge panel and callback does not run.
		/// </summary>
		public static void CheckDiamondWithVoucher(int amount, Action callback, EnumMoneyType moneyType)
		{
			if (moneyType != EnumMoneyType.DIAMOND)
			{
				callback();
				return;
			}
			bool enough = HasEnoughMoney(amount, EnumMoneyType.DIAMOND);
			if (enough)
			{
				callback();
				return;
			}
			int dif = amount - roleData.diamond;
			if (HasEnoughMoney(dif, EnumMoneyType.VOUNCH))
			{
				UIManager.ShowTipPanel(string.Format("You don't have enough Diamonds. Do you want to use {0} Vouchers?", dif), callback, null);
				return;
			}
			UIManager.ShowTipPanel("You don't have enough Diamonds and Vouchers. Do you want to buy some now?", delegate
			{
				UIManager.PopPanel<PanelRecharge>(null, false, null, false, LayerType.POP, false, 0.5f);
			});
		}

		/// <summary>
		/// Linear scan of defaultFightRoles by uid. Returns false when the array is null or empty.
		/// </summary>
		public static bool IsDefaultFightRole(int uid)
		{
			bool result = false;
			if (defaultFightRoles != null && defaultFightRoles.Length > 0)
			{
				foreach (var role in defaultFightRoles)
				{
					if (role.uid == uid)
					{
						result = true;
						break;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Updates the stored stage only on a first-time clear, so replaying an older stage does
		/// not lower it.
		/// </summary>
		private static void Toc_player_win_stage(toc_player_win_stage proto)
		{
			if (proto.firsttime)
			{
				roleData.stage = proto.stageid;
			}
		}

		/// <summary>
		/// 默认的性别
		/// </summary>
		public static int defaultHeroSex
		{
			get
			{
				return heroSex;
			}
		}

		/// <summary>
		/// 熟练度
		/// </summary>
		public static toc_player_hero_degree heroDegree
		{
			get
			{
				return heroDegreeData;
			}
		}

		/// <summary>
		/// 判断指定ID的充值项是否尚未充值
		/// </summary>
		public static bool HasNotRecharged(int rechargeId)
		{
			// An unknown id leaves v at 0, so any id missing from rechargeRecords counts as not
			// recharged.
			int v = 0;

			rechargeRecords.TryGetValue(rechargeId, out v);
			return v == 0;
		}

		/// <summary>
		/// A level of -1 means roleData.level is used; any other value is tested in its place.
		/// </summary>
		public static bool ReachedLevel15(int level = -1)
		{
			int nowLevel = roleData.level;
			if (level != -1)
			{
				nowLevel = level;
			}
			return nowLevel >= 15;
		}

		/// <summary>
		/// Uses the same -1 rule as ReachedLevel15, with the threshold read from the
		/// "join_corps_limit_level" misc config line.
		/// </summary>
		public static bool CanJoinCorps(int level = -1)
		{
			int nowLevel = roleData.level;
			if (level != -1)
			{
				nowLevel = level;
			}
			ConfigMiscLine line = ConfigManager.GetConfig<ConfigMisc>().GetLine("join_corps_limit_level");
			int minLevel = line.ValueInt;
			return nowLevel >= minLevel;
		}
		/// <summary>
		/// Req查询充值情况
		/// </summary>
		public static void RequestRechargeInfo()
		{
			NetLayer.Send(new tos_player_recharge_info());
		}
		/// <summary>
		/// Req查询vip BUFF 信息
		/// </summary>
		public static void RequestBuffList()
		{
			NetLayer.Send(new tos_player_buff_list());
		}
		/// <summary>
		/// Room默认角色_需求查询
		/// </summary>
		public static void RequestDefaultFightRoles()
		{
			NetLayer.Send(new tos_player_default_fight_roles());
		}


		/// <summary>
		/// Req设置默认房角色_uid
		/// </summary>
		public static void SetDefaultRole(int uid, int camp = 0)
		{
			NetLayer.Send(new tos_player_set_default_role
			{
				role_uid = uid,
				camp = camp
			});
		}


		/// <summary>
		/// Req装备物品_需求
		/// </summary>
		public static void EquipItem(int group, int uid)
		{
			NetLayer.Send(new tos_player_equip_item
			{
				group = group,
				uid = uid
			});
		}


		/// <summary>
		/// Req_更改昵称
		/// </summary>
		public static void Rename(string name)
		{
			NetLayer.Send(new tos_player_rename
			{
				name = name
			});
		}

		/// <summary>
		/// Req设置军团名
		/// </summary>
		public static void ChangeCorpsName(string name)
		{
			NetLayer.Send(new tos_corps_change_name
			{
				corps_name = name
			});
		}

		/// <summary>
		/// Req设置主角色性别
		/// </summary>
		public static void SetHeroSex(int id)
		{
			NetLayer.Send(new tos_player_set_hero_sex
			{
				sex = id
			});
		}

		public static void CloseAgent(long toUid, string nickname, int camp, bool mute, int chatType)
		{
		}

		/// <summary>
		/// Req上报事件
		/// </summary>
		/// <param name="id">Event id.</param>
		public static void LogEvent(int id)
		{
			NetLayer.Send(new tos_player_log_event
			{
				event_id = id
			});
		}

		/// <summary>
		/// Clears the records before refilling them, so ids the server no longer lists also
		/// disappear locally. A null or empty list leaves the records empty.
		/// </summary>
		private static void Toc_player_recharge_info(toc_player_recharge_info data)
		{
			rechargeRecords.Clear();
			if (data.recharge_id_list != null && data.recharge_id_list.Length > 0)
			{
				foreach (var id in data.recharge_id_list)
				{
					rechargeRecords[id] = 1;
				}
			}
		}

		public static void RequestPlayerInfo(long uid)
		{
		}


		/// <summary>
		/// 其他玩家资料
		/// </summary>
		/// <param name="data">Data.</param>
		private static void Toc_player_view_player(toc_player_view_player data)
		{
			// Ignored while in battle. Otherwise the PlayerInfo panel pops with the proto as its
			// argument, and OnShow is called again when the panel reports that it is open.
			if (UIManager.IsBattle())
			{
				return;
			}
			PanelPlayerInfo panel = UIManager.PopPanel<PanelPlayerInfo>(new object[]
			{
			data
			}, true, null, false, LayerType.POP, true, 0.5f);
			if (panel.IsOpen())
			{
				panel.OnShow();
			}
		}

		public static toc_player_reset_honor resetHonorData;
		/// <summary>
		/// 重置欢乐赛积分
		/// </summary>
		/// <param name="proto">Proto.</param>
		private static void Toc_player_reset_honor(toc_player_reset_honor proto)
		{
			// Only caches the reset proto; this class does not read it.
			resetHonorData = proto;
		}




		/// <summary>
		/// 玩家属性变更
		/// </summary>
		/// <param name="data">Data.</param>
		private static void Toc_player_attribute(CDict data)
		{
			// The payload is nested: the outer "val" holds an inner dict with "key" and "val". The
			// inner dict replaces data from this line on, so the add_money branch also reads "typ"
			// from the inner dict.
			data = data.Get("val", null) as CDict;
			string key = data.Str("key");
			object val = data.Get("val", null);
			// Each branch stores the server's new absolute value rather than a delta. Several
			// branches then dispatch "mainplayer_info_change" so that listeners reread roleData.
			switch (key)
			{
				case "honor_joke":
					roleData.honor_quick_game = System.Convert.ToInt32(val);
					GameDispatcher.Dispatch("mainplayer_info_change");

					break;
				case "honor":
					roleData.honor = System.Convert.ToInt32(val);
					if (SdkManager.CurrentSdk != null && SdkManager.CurrentSdk.IsEnableGoogleService)
					{
						(SdkManager.CurrentSdk as AndroidSdkBase).submitScore("YOUR_HONOR_LEADERBOARD_ID", roleData.honor);
					}
					ConfigScoreTitle scoreTitleConfig = ConfigManager.GetConfig<ConfigScoreTitle>();
					//更新胜点头衔
					TDScoreTitle titleTDConfig = scoreTitleConfig.GetTitleByScore(roleData.honor);
					if (titleTDConfig != null)
					{
						//为了排除同一颗星的胜点称号
						int uid = titleTDConfig.range * 100 + titleTDConfig.Star;
						// Example: range 3 with Star 2 gives key 302. Moving to range 3 Star 3
						// (303) or range 4 Star 1 (401) flags an upgrade, while an equal or lower
						// key does not. The ordering holds as long as Star stays below 100.
						if (uid > scoreTitleKey)
						{
							isScoreTitleUpgraded = true;
						}
						scoreTitleKey = uid;
					}
					GameDispatcher.Dispatch("mainplayer_info_change");
					break;
				case "honor_max":
					roleData.honor_max = System.Convert.ToInt32(val);
					break;

				case "add_exp":
					roleData.exp = System.Convert.ToInt32(val);
					GameDispatcher.Dispatch("mainplayer_info_change");
					break;
				case "add_money":
					string moneyType = data.Get("typ", null).ToString();
					switch (moneyType)
					{
						case "coin":
							roleData.coin = System.Convert.ToInt32(val);
							break;
						case "diamond":
							roleData.diamond = System.Convert.ToInt32(val);
							break;
						case "quiz":
							roleData.quiz = System.Convert.ToInt32(val);
							break;
						case "medal":
							roleData.medal = System.Convert.ToInt32(val);
							break;
						case "cash":
							roleData.cash = System.Convert.ToInt32(val);
							break;
						case "corps_coin":
							roleData.corps_coin = System.Convert.ToInt32(val);
							break;
						case "blue_stone":
							roleData.blue_stone = System.Convert.ToInt32(val);
							break;
						case "purple_stone":
							roleData.purple_stone = System.Convert.ToInt32(val);
							break;
						case "white_stone":
							roleData.white_stone = System.Convert.ToInt32(val);
							break;
						case "rune_chip":
							roleData.rune_chip = System.Convert.ToInt32(val);
							break;
						case "eventcoin_002":
							roleData.eventcoin_002 = System.Convert.ToInt32(val);
							// Event coin, skin soul, weapon skin soul and hero soul are also
							// copied into their FakeItem entries so that ItemDataManager sees the
							// same counts.
							FakeItem.EVENTCOIN_002.item_cnt = roleData.eventcoin_002;
							ItemDataManager.UpdateItemData(FakeItem.EVENTCOIN_002);
							break;
						case "active_coin":
							roleData.active_coin = System.Convert.ToInt32(val);
							GameDispatcher.Dispatch("mainplayer_info_change");
							break;
						case "vounch":
							// The gain is the new count minus the stored count, so the tip must be
							// shown before the stored count is overwritten. A drop in vouchers
							// shows no tip.
							int voNow = System.Convert.ToInt32(val);
							if (voNow > roleData.vounch)
							{
								TipManager.Instance().ShowTip(string.Format("Received {0} Vouchers", voNow - roleData.vounch));
							}
							roleData.vounch = System.Convert.ToInt32(val);
							break;
						case "skin_soul":
							roleData.skin_soul = System.Convert.ToInt32(val);
							FakeItem.SKIN_SOUL.item_cnt = roleData.skin_soul;
							ItemDataManager.UpdateItemData(FakeItem.SKIN_SOUL);
							break;
						case "weapon_skin_soul":
							roleData.weapon_skin_soul = System.Convert.ToInt32(val);
							FakeItem.WEAPON_SKIN_SOUL.item_cnt = roleData.weapon_skin_soul;
							ItemDataManager.UpdateItemData(FakeItem.WEAPON_SKIN_SOUL);
							break;
						case "hero_soul":
							roleData.hero_soul = System.Convert.ToInt32(val);
							FakeItem.HERO_SOUL.item_cnt = roleData.hero_soul;
							ItemDataManager.UpdateItemData(FakeItem.HERO_SOUL);
							break;
						case "sharedcoin":
							roleData.sharedcoin = System.Convert.ToInt32(val);
							break;
						// An unknown money type only logs a warning, but the info-change event
						// below still fires.
						default:
							Logger.Warning("未处理的货币变更  type:" + moneyType + ", value:" + val);
							break;
					}
					GameDispatcher.Dispatch("mainplayer_info_change");
					break;
				case "level_up":
					// The old level is kept so that the block below runs only on a real increase.
					// The SDK log, assistant check, leaderboard submit, info event and guide
					// continuation run even when the level does not rise.
					int oldLev = roleData.level;
					roleData.level = System.Convert.ToInt32(val);
					SdkManager.LogRoleLevel(val.ToString(), SdkManager.m_serverId);
					if (SdkManager.Enable && roleData.level >= SdkManager.CurrentSdk.ShowAssistantLevel)
					{
						SdkManager.ShowAssistant();
					}
					if (SdkManager.Enable && SdkManager.CurrentSdk.IsEnableGoogleService)
					{
						(SdkManager.CurrentSdk as AndroidSdkBase).submitScore(SdkManager.CurrentSdk.GoogleServerLvlRank, roleData.level);
					}
					GameDispatcher.Dispatch("mainplayer_info_change");
					GuideManager.TryContinueGuide();
					if (roleData.level > oldLev)
					{
						if (Driver.m_platform == EnumPlatform.web || Driver.m_platform == EnumPlatform.pc)
						{
							DockingModule.DockingService.SendRoleLevelChangeLog(roleData.level.ToString());
						}
						if (SdkManager.isIosEn || SdkManager.isAndroidEn)
						{
							// At these listed levels, when isIosEn or isAndroidEn is set and
							// isGoComment allows it, a store review prompt is shown and
							// isCommentEn is saved to the client values.
							if (roleData.level == 3 || roleData.level == 7 || roleData.level == 11 || roleData.level == 18 || roleData.level == 23)
							{
								if (SdkManager.isGoComment())
								{
									SdkManager.m_logFrom = 4;
									SdkManager.ShowStorePraiseGo();
									GlobalConfig.clientValue.isCommentEn = true;
									GlobalConfig.SaveClientValue("isCommentEn");

								}
							}
						}
						GameDispatcher.Dispatch("mainplayer_level_up", oldLev, roleData.level);
						if (AutoPlayerMgr.Instance.isPlay())
						{
							autoPlayOldLevel = oldLev;
						}
						else
						{
							autoPlayOldLevel = 0;
						}
						// The level-up effect is skipped while a cached fight-end settlement
						// exists or while PanelSBattle or PanelRaise is open.
						if (PanelRaise.cache_fight_end_settle == null && !UIManager.IsOpen<PanelSBattle>() && !UIManager.IsOpen<PanelRaise>())
						{
							UIEffect.ShowEffect(UIManager.GetLayer(LayerType.Tip), "UI4_shengji_chibang", 2, false, true);
						}

						// A non-null line from CheackOpen for the new level pops the level-open
						// tip. An open PanelMain2 then rechecks which UI entries are unlocked.
						var levelOpenLine = ConfigManager.GetConfig<ConfigUIOpen>().CheackOpen(roleData.level);
						if (levelOpenLine != null)
						{
							UIManager.PopPanel<PanelLevelOpenTip>(new object[] { levelOpenLine }, true, null, false, LayerType.POP, true, 0.5f);
						}

						if (UIManager.IsOpen<PanelMain2>())
						{
							UIManager.GetPanel<PanelMain2>().CheackUIOpen();
						}
					}
					break;
				case "vip_level":
					// Only raises are applied; an equal or lower value is ignored. The
					// pending-recover flag set at login turns the first raise into
					// "mainplayer_vip_lvl_recover" and is then cleared. Later raises dispatch
					// "mainplayer_vip_lvl_change".
					if (roleData != null && roleData.vip_level < System.Convert.ToInt32(val))
					{
						int vipLvl = ConfigManager.GetConfig<ConfigVip>().GetNowLevel(roleData.vounch_cost);
						if (vipLevelPendingRecover)
						{
							roleData.vip_level = System.Convert.ToInt32(val);
							GameDispatcher.Dispatch("mainplayer_vip_lvl_recover");
							vipLevelPendingRecover = false;
						}
						else
						{
							roleData.vip_level = System.Convert.ToInt32(val);
							GameDispatcher.Dispatch("mainplayer_vip_lvl_change");
						}
					}
					break;
				case "forever_hero_count":
					roleData.forever_hero_count = Convert.ToInt32(val);
					if ((SdkManager.CurrentSdk != null) && SdkManager.CurrentSdk.IsEnableGoogleService)
					{
						(SdkManager.CurrentSdk as AndroidSdkBase).submitScore("YOUR_HERO_COUNT_LEADERBOARD_ID", roleData.forever_hero_count);
					}
					break;
				case "week_corps_match":
					roleData.week_corps_match = Convert.ToInt32(val);
					break;
				case "vounch_cost":
					roleData.vounch_cost = Convert.ToInt32(val);
					break;
				default:
					Logger.Warning("未处理的player属性变更  key:" + key + ", value:" + val);
					break;
			}
		}

		/// <summary>
		/// 快速游戏
		/// </summary>
		public static void StartStreetMode()
		{
			if (IsModeClosed("street_fight", "Leisure"))
			{
				return;
			}
			// Gated by the "min_jieji_level" misc value. Players below that level get a tip
			// instead of the panel.
			if (roleData.level >= ConfigMisc.GetInt("min_jieji_level"))
			{
				UIManager.ShowPanel<PanelStreetMode>();
			}
			else
			{
				TipManager.Instance().ShowTip("Leisure Mode" + ConfigMisc.GetInt("min_jieji_level") + "Available at Lv.");
			}
		}






		/// <summary>
		/// 快速匹配
		/// </summary>
		public static void StartQuickMatch()
		{
			// Shows the matching tip panel at once, then sends the "pvp" start-match request after
			// the delay read from "match_wait_time_pvp". matchTimerId holds the timer until it
			// fires. If that config line is missing, the panel still shows, but no timer is set
			// and no request is sent.
			if (IsModeClosed("quick_fight", "Quick Match"))
			{
				return;
			}
			UIManager.PopPanel<PanelMatchingTips>(null, false, null, false, LayerType.Chat, true, 0.5f);
			ConfigMiscLine lineMatchingQucik = ConfigManager.GetConfig<ConfigMisc>().GetLine("match_wait_time_pvp");
			if (lineMatchingQucik != null)
			{
				float time = lineMatchingQucik.ValueInt;
				matchTimerId = TimerManager.SetTimeOut(time, delegate
				{
					NetLayer.Send(new tos_player_start_match(){
						match_type = "pvp",
	rules=new string[] {
								"ow",
	  				}
					});
					if (matchTimerId != -1)
					{
						matchTimerId = -1;
					}
				});
			}
		}

		/// <summary>
		/// 等级排位赛
		/// </summary>
		public static void StartLadderMatch()
		{
			// Works like StartQuickMatch but uses match type "pvp_4" and the
			// "match_wait_time_rank" delay. It passes two gates first: the level must be at least
			// "min_match_level", and the rank event must be running. Each failed gate shows its
			// own tip.
			if (IsModeClosed("ladder_fight", "Ladder Match"))
			{
				return;
			}
			if (roleData.level >= ConfigMisc.GetInt("min_match_level"))
			{
				if (ActivityFrameDataManager.isInEventTime(ActivityId.RANK_ID))
				{
					UIManager.PopPanel<PanelMatchingTips>(null, false, null, false, LayerType.Chat, true, 0.5f);
					ConfigMiscLine lineMatchingRank = ConfigManager.GetConfig<ConfigMisc>().GetLine("match_wait_time_rank");
					if (lineMatchingRank != null)
					{
						float time = lineMatchingRank.ValueInt;
						matchTimerId = TimerManager.SetTimeOut(time, delegate
						{
							NetLayer.Send(new tos_player_start_match
							{
								match_type = "pvp_4",
								rules = new string[] {
								"ow",
								}
							});
							if (matchTimerId != -1)
							{
								matchTimerId = -1;
							}
						});
					}
				}
				else
				{
					TipManager.Instance().ShowTip("Ladder Match Time: 6:00~24:00 each day");
				}
			}
			else
			{
				TipManager.Instance().ShowTip("Ladder Match" + ConfigMisc.GetInt("min_match_level") + "Available at Lv.");
			}
		}



		private static bool IsModeClosed(string name, string showName)
		{
			return false;
		}

		/// <summary>
		/// The game mode string picks the display name, and any unknown mode is shown as Quick
		/// Match. A solo limit informs the player and, on confirm, opens the career panel and sets
		/// openedCareerForCredit. A team limit shows a tip for each team member whose id matches.
		/// In either case an open matching tip panel is hidden.
		/// </summary>
		private static void Toc_team_game_limit(toc_team_game_limit toc)
		{
			string mode;
			if (toc.game_mode == "street_fight")
			{
				mode = "Leisure";
			}
			else if (toc.game_mode == "ladder_fight")
			{
				mode = "Ladder Match";
			}
			else
			{
				mode = "Quick Match";
			}

			if (!toc.is_team)
			{
				string msg1 = string.Format("Due to your Credit problem, you have been forbidden to join <color=#ffff00>{0}</color>. Pay attention to your manners and <color=#ffff00>finish Quick Match</color> to restore your Credit.", mode);
				string msg=msg1;
				UIManager.ShowTipPanel(msg, new Action(() =>
				{
				UIManager.PopPanel<PanelCareerInfo>(null, false, null, true, LayerType.POP, false, 0.5f);
				openedCareerForCredit = true;
				}), null);

			}
			else
			{
				for (int i = 0; i < TeamModel.TeamInfo.players.Length; i++)
				{
					if (TeamModel.TeamInfo.players[i].id == toc.player_id)
					{
						string msg = string.Format("Due to Credit problem, <color=#ffff00>{0}</color> in your team has been forbidden to join <color=#ffff00>{1}</color>. Pay attention to manners and <color=#ffff00>finish Quick Match</color> to restore Credit.", TeamModel.TeamInfo.players[i].name, mode);
						UIManager.ShowTipPanel(msg, null, null, false);
					}
				}
			}

			if (UIManager.IsOpen<PanelMatchingTips>())
			{
				UIManager.HidePanel<PanelMatchingTips>();
			}
		}
		#region [Toc_player_rename]
		private static void Toc_player_rename(toc_player_rename data)
		{
			// A failed rename changes nothing and shows nothing here.
			if (data.success)
			{
				roleData.name = data.name;
				TipManager.Instance().ShowTip("Successfully renamed");
				if (UIManager.IsOpen<PanelRename>())
				{
					UIManager.HidePanel<PanelRename>();
				}
				GameDispatcher.Dispatch("mainplayer_info_change");
			}
		}
		private static void Toc_player_set_icon(toc_player_set_icon data)
		{
			roleData.icon = data.icon;
			GameDispatcher.Dispatch("ui_role_icon_changed");
		}
		#endregion

		/// <summary>
		/// Stores the default roles and the hero sex together, then notifies listeners with
		/// "proxy_player_default_role_updated".
		/// </summary>
		private static void Toc_player_default_fight_roles(toc_player_default_fight_roles data)
		{
			defaultFightRoles = data.roles;

			heroSex = data.hero_sex;
			GameDispatcher.Dispatch("proxy_player_default_role_updated");
		}
		private static void Toc_player_set_hero_sex(toc_player_set_hero_sex data)
		{
			heroSex = data.sex;
		}

		private static void Toc_player_set_default_role(toc_player_set_default_role data)
		{
			foreach (toc_player_default_fight_roles.role role in defaultFightRoles)
			{
				role.uid = data.role_uid;
			}
			GameDispatcher.Dispatch("proxy_player_default_role_updated");
		}

		/// <summary>
		/// Feeds the cached buffList back through Toc_player_buff_list, which drops any buff that
		/// has expired since the last message.
		/// </summary>
		public static void RefreshBuffList()
		{
			Toc_player_buff_list(new toc_player_buff_list
			{
				list = buffList
			});
		}

		/// <summary>
		/// Keeps only buffs whose time_limit is later than the current timestamp, replaces buffList
		/// with them, and refreshes the reward card on PanelHall if that panel is open.
		/// </summary>
		private static void Toc_player_buff_list(toc_player_buff_list data)
		{
			List<toc_player_buff_list.buff> newBuffs = new List<toc_player_buff_list.buff>();
			for (int i = 0; i < data.list.Length; i++)
			{
				if (TimeUtil.GetNowTimeStamp() < data.list[i].time_limit)
				{
					newBuffs.Add(data.list[i]);
				}
			}
			buffList = newBuffs.ToArray();
			if (UIManager.IsOpen<PanelHall>())
			{
				UIManager.GetPanel<PanelHall>().UpdateRewardCard();
			}
		}
		private static void Toc_player_survival_data(toc_player_survival_data data)
		{
			survivalData = data;
		}

		private static void Toc_player_hero_degree(toc_player_hero_degree data)
		{
			heroDegreeData = data;
			lastHeroDegreeData = heroDegreeData;
		}

		/// <summary>
		/// Proficiency entries are keyed by hero_name, so each entry is mapped through ConfigHero
		/// to its config line. The first entry whose line ID equals id is returned. Returns null
		/// when there is no data or no match.
		/// </summary>
		public static hero_degree GetHeroDegree(int id)
		{
			if (heroDegreeData != null)
			{
				hero_degree[] heroDegreelistallin = heroDegreeData.proficiency_list;
				ConfigHero configHero = ConfigManager.GetConfig<ConfigHero>();
				for (int i = 0; i < heroDegreelistallin.Length; i++)
				{
					ConfigHeroLine double_key = configHero.GetCfgByHeroRankName(heroDegreelistallin[i].hero_name);
					if (double_key != null && double_key.ID == id)
					{
						return heroDegreelistallin[i];
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Builds a raw CDict message with typ "player" and the attribute key. When val is null,
		/// the "val" entry is left out entirely.
		/// </summary>
		public static void SendAttribute(string attr, object val = null)
		{
			CDict cd = new CDict();
			cd["typ"] = "player";
			cd["key"] = attr;
			if (val != null)
			{
				cd["val"] = val;
			}
			NetLayer.SendData(cd);
		}

		private static void Toc_player_tag_list(toc_player_tag_list data)
		{
			tagList = new List<toc_player_tag_list.p_tag>();
			for (int i = 0; i < data.tag_list.Length; i++)
			{
				tagList.Add(data.tag_list[i]);
			}
		}

		/// <summary>
		/// Updates every entry with the matching tag_id, so duplicates all receive the value. A new
		/// entry is appended only when none matched.
		/// </summary>
		private static void Toc_player_update_tag(toc_player_update_tag data)
		{
			bool found = false;
			for (int i = 0; i < tagList.Count; i++)
			{
				if (tagList[i].tag_id == data.tag_id)
				{
					tagList[i].value = data.value;
					found = true;
				}
			}
			if (!found)
			{
				tagList.Add(new toc_player_tag_list.p_tag { tag_id = data.tag_id, value = data.value });
			}
		}


		private static void Toc_player_close_agent(toc_player_close_agent data)
		{
			closeAgentReason = data.reason;
			closeAgentMessage = data.msg;
		}

		private static void Toc_player_credit_data(toc_player_credit_data data)
		{
			credit = data.credit;
			totalCredit = data.total_credit;
		}

		#endregion
	}
}
