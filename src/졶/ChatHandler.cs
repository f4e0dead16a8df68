/*
 * Keeps the client's chat state in static lists and routes incoming chat messages into them.
 * Outgoing text goes through sendChatMsg, which filters it and then either sends a tos_player_chat
 * packet or echoes the text locally through Toc_player_chat_msg; the sendChatMsgToLocal overloads
 * feed that same handler directly. Toc_player_chat_msg drops blocked senders, builds a ChatRecord
 * and a ChatMsgTips, files the record by channel number into capped newest-first lists or
 * per-player lists, and dispatches UI events. Offline messages are grouped by sender and marked
 * unread through the recent friend and guest lists. Voice playback is tracked by playSpeechUid
 * until OnSpeechComplete resets it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using 졶;

namespace 졶
{
	internal class ChatHandler {
		public static bool isWorldChannelCrossServerOpen {
			get {
				// True only when the misc config line holds exactly 1; any other value reads as
				// closed.
				return ConfigManager.GetConfig<ConfigMisc>().GetLine("worldChannel_CrsSer_Open").ValueInt == 1;
			}
		}

		public static string recordAudioSpeechFile = 젴.졅() + "speech_r_audio.amr";

		public static string sendAudioSpeechFile = 젴.졅() + "speech_p_audio.amr";

		//世界聊天（等级审核通过的玩家）
		public static List<ChatRecord> worldChatList = new List<ChatRecord>();

		//系统
		public static List<ChatRecord> systemChatList = new List<ChatRecord>();

		//所有玩家
		public static List<ChatRecord> allChatList = new List<ChatRecord>();

		//公会频道
		public static List<ChatRecord> legionChatList = new List<ChatRecord>();

		//跨服聊天
		public static List<ChatRecord> crossServerChatList = new List<ChatRecord>();

		//聊天室
		public static List<ChatRecord> roomChatList = new List<ChatRecord>();

		//军团频道
		public static List<ChatRecord> mercenaryGroupChatList = new List<ChatRecord>();

		//战斗小队频道
		public static List<ChatRecord> squadChatList = new List<ChatRecord>();

		//所有玩家的信息
		public static Dictionary<long, List<ChatRecord>> playerChatDict = new Dictionary<long, List<ChatRecord>>();

		//最近聊天的玩家ID
		public static List<long> recentlyFriend = new List<long>();

		//形象聊天的玩家id
		public static List<long> recentlyGuest = new List<long>();

		/// <summary>
		/// In this class this list is only cleared, in OnReset.
		/// </summary>
		public static List<젘> recentlyContact_list = new List<젘>();

		//最近聊天的朋友list
		public static List<젘> recentlyFriend_list = new List<젘>();

		public static List<젘> recentlyGuest_list = new List<젘>();

		//屏蔽的玩家id
		public static List<Int64> blockedUsers = new List<Int64>();
		/// <summary>
		/// Cap for each channel list. Once a list grows past it, it is cut back to worldLimit - 100
		/// entries: at 501 entries, RemoveRange(400, 101) keeps the 400 newest.
		/// </summary>
		private static int worldLimit = 500;
		/// <summary>
		/// Cap for each per-player list in playerChatDict, trimmed the same way: past 300 entries
		/// it keeps the 200 newest.
		/// </summary>
		private static int playerChatLimit = 300;

		/// <summary>
		/// Runs once when the current voice clip ends or is stopped with fire_event true, then is
		/// cleared.
		/// </summary>
		public static System.Action speechCallback = null;

		/// <summary>
		/// Counts channel 2 messages as they arrive; this class only increments it.
		/// </summary>
		public static int newAllChatCount = 0;

		public static bool hasNewLegionMsg = false;

		/// <summary>
		/// -1 means not loaded yet; sendChatMsg fills it from the "world_chat_lv" config line on
		/// first use, or 0 when that line is missing.
		/// </summary>
		private static int worldLevelLimit = -1;

		/// <summary>
		/// Signatures of recently sent messages under keys 0 to 9, oldest at key 0, used by
		/// BannedChecked to count repeats.
		/// </summary>
		private static System.Collections.Generic.Dictionary<int, 젦> chatMsgData = new System.Collections.Generic.Dictionary<int, 젦>();

		public static ChatMsgTips latestTopMessage;

		/// <summary>
		/// Area last reported on one of the player's own echoed messages; sendChatMsg reuses it
		/// when it echoes a refused message locally.
		/// </summary>
		private static string recordArea = "";

		/// <summary>
		/// Audio id awaited by Toc_player_audio: 0 when idle, the requested id otherwise, or
		/// int.MaxValue when playing data supplied by the caller.
		/// </summary>
		private static int playSpeechUid;

		public static int GetWorldLevel() {
			return worldLevelLimit;
		}

		/// <summary>
		/// Runs a '|' separated command, for example "apply_corps|42" sends a corps join request
		/// for id 42. Unknown first words are ignored, and arguments are read by index without a
		/// count check.
		/// </summary>
		public static void DoSpecialCommand(string msg) {
			// A non-empty string always splits into at least one part, so the length test only
			// covers the null case.
			string[] command = !string.IsNullOrEmpty(msg) ? msg.Split('|') : null;
			if (command == null || command.Length == 0) {
				return;
			}
			if (command[0] == "apply_trainee") {
				return;
			}
			if (command[0] == "link") {
				// On the web platform the link opens in a new browser tab through PlatformAPI;
				// elsewhere Unity opens it.
				if (Driver.m_platform == EnumPlatform.web) {
					PlatformAPI.Call("openURL", new object[] {
						command[1],
						"_blank"
					});
					return;
				} else {
					UnityEngine.Application.OpenURL(command[1]);
				}
				return;
			}
			if (command[0] == "apply_corps") {
				long corps_id = long.Parse(command[1]);
				tos_corps_apply_enter pkt = new tos_corps_apply_enter();
				pkt.corps_id = corps_id;
				NetClient.Send(pkt);
				return;
			}
			if (command[0] == "unban_chat") {
				// Opens PanelUnBanChat with the second and third parts as its arguments.
				UIManager.PopPanel<PanelUnBanChat>(new object[] {
					command[1],
					command[2]
				}, true, null, false, LayerType.Laba, true, 0.5f);
				return;
			}
		}

		/// <summary>
		/// With a positive id, clears that player's offline-message flag in both recent lists and
		/// confirms to the server only if a flag was actually set. With any id it then refreshes
		/// the "ChatOfflineMsg" state.
		/// </summary>
		public static void ResetOfflineMsg(long id = 0L) {
			if (id > 0L) {
				bool hasChanged = false;
				젘 target = recentlyFriend_list.Find((젘 item) => item.m_iPlayerId == id);
				if (target != null && target.m_bHasOfflineMsg == true) {
					target.m_bHasOfflineMsg = false;
					hasChanged = true;
				}
				target = recentlyGuest_list.Find((젘 item) => item.m_iPlayerId == id);
				if (target != null && target.m_bHasOfflineMsg == true) {
					target.m_bHasOfflineMsg = false;
					hasChanged = true;
				}
				if (hasChanged == true) {
					tos_player_comfirm_offline_msg pkt = new tos_player_comfirm_offline_msg();
					pkt.player_id = id;
					NetClient.Send(pkt);
				}
			}

			// The state is on while either unread id list still holds an id, and it is written
			// through 젿 only when it changes.
			bool needShow = recentlyFriend.Count > 0 || recentlyGuest.Count > 0;
			if (젿.졟("ChatOfflineMsg") != needShow) {
				젿.졶("ChatOfflineMsg", needShow, true);
			}
		}

		/// <summary>
		/// Clears stored chat and contact state. The room, mercenary group and squad lists, the
		/// repeat data, the counters and the audio state are left as they are.
		/// </summary>
		public static void OnReset() {
			worldChatList.Clear();
			systemChatList.Clear();
			allChatList.Clear();
			legionChatList.Clear();
			crossServerChatList.Clear();
			playerChatDict.Clear();
			recentlyFriend.Clear();
			recentlyGuest.Clear();
			recentlyContact_list.Clear();
			recentlyFriend_list.Clear();
			recentlyGuest_list.Clear();
			blockedUsers.Clear();
		}

		public static void SetRecordAudioCache(byte[] value) {
			recordAudioCache = value;
		}

		public static byte[] GetRecordAudioCache() {
			return recordAudioCache;
		}
		private static byte[] recordAudioCache = null;

		/// <summary>
		/// Plays one voice message, either from data the caller passes or by asking the server for
		/// the clip with this uid. Does nothing when the SDK supports neither speaker function.
		/// </summary>
		public static void playSpeech(int uid, Action handler = null, byte[] data = null, int duration = 0) {
			if (!SdkManager.IsSupportFunction("showSpeaker2") && !SdkManager.IsSupportFunction("showSpeaker")) {
				return;
			}
			// Stops any clip already playing; passing true lets that clip's callback fire before
			// the new callback replaces it.
			stopSpeech(true);
			playSpeechUid = uid;
			speechCallback = handler;
			if (data != null && data.Length > 0) {
				// Local data gets int.MaxValue as its id so the uid check in Toc_player_audio
				// matches the packet built below.
				playSpeechUid = 2147483647;
				Toc_player_audio(new toc_player_audio {
					audio_chat = new p_audio_chat {
						audio_id = playSpeechUid,
						content = data,
						duration = duration
					}
				});
			} else {
				tos_player_audio pkt = new tos_player_audio();
				pkt.audio_id = playSpeechUid;
				NetClient.Send(pkt);
			}
		}

		/// <summary>
		/// A reply id of 0 means the clip was not found: playback ends and a toast is shown.
		/// Replies for another id, or arriving while idle, are ignored.
		/// </summary>
		private static void Toc_player_audio(toc_player_audio proto) {
			if (proto.audio_chat.audio_id == 0) {
				OnSpeechComplete();
				젌.졶().졶("Can't find the target voice", default(Vector4), default(Vector2), 3, 1f);
				return;
			} else if (playSpeechUid == 0 || playSpeechUid != proto.audio_chat.audio_id) {
				return;
			} else if (proto.audio_chat.audio_id > 0) {
				// Mutes music while the clip plays and schedules completion one second after the
				// clip's duration, for example 6 seconds for a 5 second clip.
				AudioManager.MusicMute = true;
				SdkManager.PlaySpeech(proto.audio_chat.content);
				TimerManager.SetTimeOut(proto.audio_chat.duration + 1f, OnSpeechComplete, false);
			}
		}

		/// <summary>
		/// Cancels the pending timeout so a stop before the clip ends does not complete it a second
		/// time.
		/// </summary>
		private static void OnSpeechComplete() {
			TimerManager.RemoveTimeOut(OnSpeechComplete);
			playSpeechUid = 0;
			AudioManager.MusicMute = false;
			if (speechCallback != null) {
				// The callback is cleared before it runs, so a callback that starts new playback
				// keeps its own new callback.
				Action fun = speechCallback;
				speechCallback = null;
				fun();
			}
		}

		/// <summary>
		/// With fire_event false the pending callback is dropped before completion, so it never
		/// runs.
		/// </summary>
		public static void stopSpeech(bool fire_event = false) {
			if (!SdkManager.IsSupportFunction("showSpeaker2") && !SdkManager.IsSupportFunction("showSpeaker")) {
				return;
			}
			SdkManager.StopSpeech();
			if (!fire_event) {
				speechCallback = null;
			}
			OnSpeechComplete();
		}

		//游戏内容到生成聊天的消息结构 => 调到本地服务器测试-1000 发送到本服务器-999
		public static void sendChatMsgToLocal(string msg, CHAT_CHANNEL channel = CHAT_CHANNEL.CC_LOCALSERVER, string name = null) {
			toc_player_chat_msg pkt = new toc_player_chat_msg() {
				channel = Math.Max((int)channel, 1),
				from = 0L,
				icon = 8,
				name = !string.IsNullOrEmpty(name) ? name : "System",
				msg = msg
			};
			Toc_player_chat_msg(pkt);
		}

		/// <summary>
		/// Feeds a message as from this role on channel 100, which lands in crossServerChatList.
		/// </summary>
		public static void sendChatMsgToLocal(GameRoleData icon_target, string msg) {
			Toc_player_chat_msg(new toc_player_chat_msg {
				channel = 100,
				from = icon_target.playerId,
				icon = icon_target.icon,
				name = icon_target.name,
				msg = msg
			});
		}

		/// <summary>
		/// Feeds a message as from this team member on channel 101, which lands in
		/// mercenaryGroupChatList.
		/// </summary>
		public static void sendChatMsgToLocal(p_team_player_info icon_target, string msg) {
			Toc_player_chat_msg(new toc_player_chat_msg {
				channel = 101,
				from = icon_target.id,
				icon = icon_target.icon,
				name = icon_target.name,
				msg = msg
			});
		}

		/// <summary>
		/// Feeds a message as from this player on channel 102, which lands in squadChatList.
		/// </summary>
		public static void sendChatMsgToLocal(p_player_info icon_target, string msg) {
			Toc_player_chat_msg(new toc_player_chat_msg {
				channel = 102,
				from = icon_target.player_id,
				icon = icon_target.icon,
				name = icon_target.name,
				msg = msg
			});
		}

		/// <summary>
		/// Central receive path: the record, the player summary and the tip built here are shared
		/// by every list and event below, so changing one object changes what all holders see.
		/// </summary>
		private static void Toc_player_chat_msg(toc_player_chat_msg proto) {
			if (blockedUsers.IndexOf(proto.from) > -1) {
				return;
			}
			ChatRecord chatRcd = new ChatRecord();
			chatRcd.m_iHead = proto.icon;
			chatRcd.m_strName = proto.name;
			chatRcd.m_strChatInfo = proto.msg;
			chatRcd.m_audio = proto.audio_chat;
			chatRcd.m_iPlayerId = proto.from;
			chatRcd.m_iSex = proto.sex;
			chatRcd.m_eMrbType = (MemberManager.MEMBER_TYPE)proto.vip_level;
			chatRcd.m_area = proto.area;
			chatRcd.m_heroType = proto.hero_type;
			chatRcd.vip_level = proto.vip_level;
			chatRcd.head_frame_id = proto.head_frame_id;
			// A sender id equal to 젟.젮졥 marks the record as the player's own.
			if (proto.from == 젟.젮졥) {
				chatRcd.m_isMyself = true;
			}
			chatRcd.m_eChannel = (CHAT_CHANNEL)proto.channel;
			젘 player_info = new 젘();
			player_info.m_iPlayerId = proto.from;
			player_info.m_strName = proto.name;
			player_info.m_iHead = proto.icon;
			player_info.m_bOnline = true;
			player_info.m_iLevel = proto.level;
			player_info.m_isFriend = false;
			player_info.m_area = proto.area;
			chatRcd.m_playerRcd = player_info;
			ChatMsgTips msg_tips = new ChatMsgTips();
			msg_tips.m_eChannel = (CHAT_CHANNEL)proto.channel;
			msg_tips.m_strName = proto.name;
			msg_tips.m_strChatMsg = chatRcd.m_strChatInfo;
			msg_tips.m_area = proto.area;
			msg_tips.m_rcd = player_info;
			msg_tips.m_is_audio = proto.audio_chat != null && proto.audio_chat.audio_id > 0;
			msg_tips.m_heroType = proto.hero_type;
			// Channels 1, 8 and 11 all go to the world list. The record's channel is then
			// rewritten to CC_LOCALSERVER, and since that is the same object, the rewrite also
			// shows in the Laba display below.
			if (proto.channel == 1 || proto.channel == 8 || proto.channel == 11) {
				worldChatList.Insert(0, chatRcd);
				if (worldChatList.Count > worldLimit) {
					worldChatList.RemoveRange(worldLimit - 100, worldChatList.Count - worldLimit + 100);
				}
				chatRcd.m_eChannel = CHAT_CHANNEL.CC_LOCALSERVER;
			}
			// 其他频道不推区域
			if (proto.channel == 9) {
				// Channel 9 goes to the system list, trimmed like the others.
				systemChatList.Insert(0, chatRcd);
				if (systemChatList.Count > worldLimit) {
					systemChatList.RemoveRange(worldLimit - 100, systemChatList.Count - worldLimit + 100);
				}
			} else if (proto.channel == 11 || proto.channel == 8) {
				// Channels 8 and 11 also show a Laba popup, but only outside battle.
				if (!UIManager.IsBattle()) {
					UIManager.ShowLaba(chatRcd);
				}
			} else if (proto.channel == 2) {
				allChatList.Insert(0, chatRcd);
				if (allChatList.Count > worldLimit) {
					allChatList.RemoveRange(worldLimit - 100, allChatList.Count - worldLimit + 100);
				}
				newAllChatCount++;
			} else if (proto.channel == 3) {
				// Channel 3 is friend chat: stored per sender, the matching recent friend gets its
				// message flag, and a sender other than the player is added to the unread friend
				// ids once, with one event.
				player_info.m_isFriend = true;
				AddToAllChatList(proto.from, chatRcd);
				foreach(젘 item in recentlyFriend_list) {
					if (item.m_iPlayerId == proto.from) {
						item.m_bHasMsg = true;
						break;
					}
				}
				if (proto.from != 젟.젮졥) {
					if (recentlyFriend.Exists((long id) => id == proto.from) == false) {
						recentlyFriend.Add(proto.from);
						GameDispatcher.Dispatch("ui_new_msg_player_num");
					}
				}
			} else if (proto.channel == 7) {
				legionChatList.Insert(0, chatRcd);
				if (legionChatList.Count > worldLimit) {
					legionChatList.RemoveRange(worldLimit - 100, legionChatList.Count - worldLimit + 100);
				}
				hasNewLegionMsg = true;
			} else if (proto.channel == 4) {
				// Channel 4 is guest chat: stored per sender, the sender is added to or flagged in
				// the guest list, and a first unread id raises the private event.
				AddToAllChatList(proto.from, chatRcd);
				AddToRecentGuestList(player_info);
				if (recentlyGuest.Exists((long id) => id == proto.from) == false) {
					recentlyGuest.Add(proto.from);
					GameDispatcher.Dispatch("ui_new_msg_player_num_private");
				}
			} else if (proto.channel == 100) {
				crossServerChatList.Insert(0, chatRcd);
				if (crossServerChatList.Count > worldLimit) {
					crossServerChatList.RemoveRange(worldLimit - 100, crossServerChatList.Count - worldLimit + 100);
				}
			} else if (proto.channel == 10) {
				roomChatList.Insert(0, chatRcd);
				if (roomChatList.Count > worldLimit) {
					roomChatList.RemoveRange(worldLimit - 100, roomChatList.Count - worldLimit + 100);
				}
			} else if (proto.channel == 101) {
				mercenaryGroupChatList.Insert(0, chatRcd);
				if (mercenaryGroupChatList.Count > worldLimit) {
					mercenaryGroupChatList.RemoveRange(worldLimit - 100, mercenaryGroupChatList.Count - worldLimit + 100);
				}
			} else if (proto.channel == 102) {
				squadChatList.Insert(0, chatRcd);
				if (squadChatList.Count > worldLimit) {
					squadChatList.RemoveRange(worldLimit - 100, squadChatList.Count - worldLimit + 100);
				}
			}
			// These events and the latest tip are set for every message that was not blocked,
			// including channels that matched no branch above.
			latestTopMessage = msg_tips;
			GameDispatcher.Dispatch("ui_get_chat_msg", msg_tips);
			GameDispatcher.Dispatch("ui_update_chat_msg");
			GameDispatcher.Dispatch("ui_new_chat_msg", chatRcd);
			if (proto.from == 젟.젮졥 && !string.IsNullOrEmpty(proto.area)) {
				recordArea = proto.area;
			}
		}

		private static void Toc_player_chat(toc_player_chat proto) {
			/// 聊天发送错误返回自定义的错误
			if (proto.err_code == 1) {
				// Error code 1 carries the target's id; the first matching guest is marked offline
				// and the guest UI is told to refresh.
				for (int i = 0; i < recentlyGuest_list.Count; ++i) {
					젘 rcd = recentlyGuest_list[i];
					if (rcd.m_iPlayerId == proto.pid) {
						rcd.m_bOnline = false;
						GameDispatcher.Dispatch("ui_guests_update");
						break;
					}
				}
			}
		}

		/// <summary>
		/// Appends to the sender's per-player list at the front, creating the list on first use,
		/// and trims it with playerChatLimit.
		/// </summary>
		private static void AddToAllChatList(long pid, ChatRecord chatRcd) {
			List<ChatRecord> chatList = null;
			if (!playerChatDict.ContainsKey(pid)) {
				playerChatDict[pid] = new List<ChatRecord>();
			}
			chatList = playerChatDict[pid];
			chatList.Insert(0, chatRcd);
			if (chatList.Count > playerChatLimit) {
				chatList.RemoveRange(playerChatLimit - 100, chatList.Count - playerChatLimit + 100);
			}
		}

		public static void AddToRecentGuestList(젘 rcd) {
			// Despite its name, found stays true only when no entry has this id; then a copy of
			// rcd is placed at the front so later edits to rcd do not touch the list.
			bool found = true;
			for (int i = 0; i < recentlyGuest_list.Count; i++) {
				if (recentlyGuest_list[i].m_iPlayerId == rcd.m_iPlayerId) {
					found = false;
					recentlyGuest_list[i].m_bHasMsg = true;
					break;
				}
			}
			if (found) {
				젘 clone = new 젘();
				clone.Clone(rcd);
				recentlyGuest_list.Insert(0, clone);
			}
		}

		/// <summary>
		/// Returns the stored list, so records added later for this pid show in it. Any pid but 0
		/// gets an empty list stored on first request; pid 0 gets a new list that is not kept.
		/// </summary>
		public static List<ChatRecord> GetChatList(long pid) {
			if (pid == 0L) {
				return new List<ChatRecord>();
			}
			List<ChatRecord> chatList = null;
			if (playerChatDict.ContainsKey(pid)) {
				chatList = playerChatDict[pid];
			} else {
				chatList = new List<ChatRecord>();
				playerChatDict[pid] = chatList;
			}
			return chatList;
		}

		/// <summary>
		/// Returns true when the text matches a stored signature for the third time. A signature is
		/// the positions returned by 젦.졶 plus the characters found there. A first send stores a
		/// count of 1, a matching second send raises it to 2 and returns false, and a matching
		/// third send raises it to 3 and returns true.
		/// </summary>
		private static bool BannedChecked(string chatText) {
			젦 value = null;
			for (int i = 0; i < chatMsgData.Values.Count; ++i) {
				bool matched = true;
				// Keys run 0 to Count-1, so the else branch only runs if a key is missing; it then
				// stores the new signature in that gap.
				if (chatMsgData.ContainsKey(i)) {
					value = chatMsgData[i];
					for (int j = 0; j < value.졫제.Values.Count; ++j) {
						// A position past the end of the new text counts as a mismatch instead of
						// indexing out of range.
						if (chatText.Length <= value.졫제[j]) {
							matched = false;
						} else if (chatText[value.졫제[j]] != value.졫젯[j]) {
							matched = false;
						}
					}
					if (matched) {
						++value.졫졚;
						return value.졫졚 >= 3;
					}
				} else {
					value = new 젦();
					value.졫졚 = 1;
					value.졫제 = 젦.졶(chatText);
					value.졫젯 = new Dictionary<int, char>();
					for (int j = 0; j < value.졫제.Values.Count; ++j) {
						value.졫젯.Add(j, chatText[value.졫제[j]]);
					}
					chatMsgData.Add(i, value);
					return false;
				}
			}
			// No stored signature matched, so this text starts a new one with a count of 1.
			value = new 젦();
			value.졫졚 = 1;
			value.졫제 = 젦.졶(chatText);
			value.졫젯 = new Dictionary<int, char>();
			for (int j = 0; j < value.졫제.Values.Count; ++j) {
				value.졫젯.Add(j, chatText[value.졫제[j]]);
			}
			// When full at ten entries, each entry moves down one key, dropping key 0, and the new
			// signature takes the last key.
			if (chatMsgData.Values.Count >= 10) {
				for (int i = 1; i < chatMsgData.Values.Count; ++i) {
					chatMsgData[i - 1] = chatMsgData[i];
				}
				if (chatMsgData.Values.Count >= 10) {
					chatMsgData[chatMsgData.Values.Count - 1] = value;
				}
			} else {
				chatMsgData.Add(chatMsgData.Values.Count, value);
			}
			return false;
		}

		#region

		/// <summary>
		/// Returns false when nothing was sent. After a send it returns whether the player's level
		/// reaches the world chat level.
		/// </summary>
		public static bool sendChatMsg(int channel, long pid, string msg, byte[] audio_data = null, int audio_duration = 0, int log_type = 0, string cost_type = "") {
			if (worldLevelLimit == -1) {
				ConfigMiscLine line = ConfigManager.GetConfig<ConfigMisc>().GetLine("world_chat_lv");
				worldLevelLimit = (line != null) ? line.ValueInt : 0;
			}
			// Text that is empty or only spaces is refused; msg itself must not be null.
			if (string.IsNullOrEmpty(msg.Trim(new char[] {
	' '}))) {
				return false;
			}
			// 替换换行字符 不让顶行
			msg = msg.Replace("\n", "");
			msg = msg.Replace("\r", "");
			// Refused text is echoed only locally, as if received from the player, so the sender
			// sees it while the server never gets it. When 젙.정 is true, BannedChecked is skipped
			// and its counts stay unchanged.
			if (젙.정(msg) || BannedChecked(msg)) {
				// 违规不发送
				toc_player_chat_msg pkt1 = new toc_player_chat_msg();
				pkt1.channel = channel;
				pkt1.from = 젟.젮졥;
				pkt1.msg = msg;
				pkt1.icon = 젟.젮종.icon;
				pkt1.name = 젟.젮종.name;
				pkt1.sex = 젟.젮종.sex;
				pkt1.level = 젟.젮종.level;
				pkt1.vip_level = 젟.젮종.vip_level;
				pkt1.area = recordArea;
				Toc_player_chat_msg(pkt1);
				return false;
			}
			NetClient.Send(new tos_player_chat {
				channel = channel,
				pid = pid,
				msg = msg,
				audio_chat = new p_audio_chat
				{
					content = audio_data != null ? audio_data : new byte[0],
					duration = audio_duration
				},
				cost_type = cost_type,
				log_type = log_type
			});
			return 젟.젮종.level >= worldLevelLimit;
		}
		#endregion

		private static void Toc_master_add_master(CDict data) {
			젌.졶().졶("Successfully sent the application", default(Vector4), default(Vector2), 3, 1f);
		}

		/// <summary>
		/// 离线消息测试
		/// </summary>
		public static void onOfflineChatTest() {
			// Builds five messages from two senders to exercise the offline path. After sorting
			// newest first, the first sender's newest message is channel 4, so it lands in the
			// guest lists; the second sender's newest is channel 3, so it lands in the friend
			// lists.
			toc_player_offline_chat_msg testProto = new toc_player_offline_chat_msg
			{
				list = new toc_player_offline_chat_msg.offline_msg[5]
			};
			testProto.list[0] = new toc_player_offline_chat_msg.offline_msg
			{
				time = 1,
				from = 709394,
				icon = 2,
				channel = 3,
				level = 20,
				msg = "Test 1",
				name = "test1",
				sex = 1,
				vip_level = 1
			};
			testProto.list[1] = new toc_player_offline_chat_msg.offline_msg
			{
				time = 2,
				from = 709395,
				icon = 4,
				channel = 4,
				level = 40,
				msg = "Test 1",
				name = "test2",
				sex = 2,
				vip_level = 1
			};
			testProto.list[2] = new toc_player_offline_chat_msg.offline_msg
			{
				time = 3,
				from = 709395,
				icon = 4,
				channel = 4,
				level = 40,
				msg = "Test 2",
				name = "test2",
				sex = 2,
				vip_level = 1
			};
			testProto.list[3] = new toc_player_offline_chat_msg.offline_msg
			{
				time = 4,
				from = 709394,
				icon = 2,
				channel = 4,
				level = 40,
				msg = "Test 2",
				name = "test1",
				sex = 1,
				vip_level = 2
			};
			testProto.list[4] = new toc_player_offline_chat_msg.offline_msg
			{
				time = 5,
				from = 709395,
				icon = 4,
				channel = 3,
				level = 40,
				msg = "Test 4",
				name = "test2",
				sex = 2,
				vip_level = 1
			};
			Toc_player_offline_chat_msg(testProto);
		}

		/// <summary>
		/// Channel 2 messages are collected together and every other channel is grouped by sender;
		/// each group is sorted newest first by time and appended after any records already stored.
		/// </summary>
		private static void Toc_player_offline_chat_msg(toc_player_offline_chat_msg data) {
			long lastId = -1;
			Dictionary<long, List<toc_player_offline_chat_msg.offline_msg>> fromIdMsgList = new Dictionary<long, List<toc_player_offline_chat_msg.offline_msg>>();
			List<toc_player_offline_chat_msg.offline_msg> newsMsgList = new List<toc_player_offline_chat_msg.offline_msg>();
			List<toc_player_offline_chat_msg.offline_msg> current = null;
			foreach (toc_player_offline_chat_msg.offline_msg msg in data.list) {
				if (msg.channel == 2) {
					newsMsgList.Add(msg);
				} else {
					// The previous sender's list is reused while consecutive messages come from
					// the same sender, so the dictionary is looked up only when the sender
					// changes.
					if (current == null || msg.from != lastId) {
						lastId = msg.from;
						if (fromIdMsgList.ContainsKey(lastId)) {
							current = fromIdMsgList[lastId];
						} else {
							current = fromIdMsgList[lastId] = new List<toc_player_offline_chat_msg.offline_msg>();
						}
					}
					current.Add(msg);
				}
			}
			젘 found;
			List<ChatRecord> ref_msg = null;
			ChatRecord chatRcd = null;
			if (newsMsgList.Count > 0) {
				newsMsgList.Sort((toc_player_offline_chat_msg.offline_msg a, toc_player_offline_chat_msg.offline_msg b) => {
					return b.time - a.time;
				});
				foreach (toc_player_offline_chat_msg.offline_msg msg in newsMsgList) {
					// Appended at the end, so these older messages follow the live ones that were
					// inserted at the front.
					allChatList.Add(ConvertASToCR(msg));
				}
			}
			if (fromIdMsgList.Count > 0) {
				foreach (KeyValuePair<long, List<toc_player_offline_chat_msg.offline_msg>> pair in fromIdMsgList) {
					List<toc_player_offline_chat_msg.offline_msg> sorted = pair.Value;
					{
						sorted.Sort((toc_player_offline_chat_msg.offline_msg a, toc_player_offline_chat_msg.offline_msg b) => {
							return b.time - a.time;
						});
					}
					toc_player_offline_chat_msg.offline_msg first_offline_msg = pair.Value.Count > 0 ? pair.Value[0] : null;
					if (playerChatDict.ContainsKey(pair.Key)) {
						ref_msg = playerChatDict[pair.Key];
					} else {
						ref_msg = playerChatDict[pair.Key] = new List<ChatRecord>();
					}
					foreach (toc_player_offline_chat_msg.offline_msg msg in pair.Value) {
						chatRcd = ConvertASToCR(msg);
						// Every record in a group takes the channel of that sender's newest
						// message, so one sender's history stays under one channel.
						chatRcd.m_eChannel = (CHAT_CHANNEL)first_offline_msg.channel;
						ref_msg.Add(chatRcd);
					}
					if (first_offline_msg != null) {
						// Channel 3 as newest message means friend lists; any other channel means
						// guest lists.
						List<long> ref_ids = (first_offline_msg.channel == 3) ? recentlyFriend : recentlyGuest;
						List<젘> ref_src = (first_offline_msg.channel == 3) ? recentlyFriend_list : recentlyGuest_list;
						// Senders already counted as unread are skipped, so their offline flag is
						// not set again here.
						if (ref_ids.IndexOf(first_offline_msg.from) == -1) {
							ref_ids.Add(first_offline_msg.from);
							found = ref_src.Find((젘 p) => p.m_iPlayerId == first_offline_msg.from);
							if (null == found) {
								found = new 젘();
								// An unknown sender gets a new entry built from its newest
								// message, flagged as having messages.
								found.m_iPlayerId = pair.Value[0].from;
								found.m_strName = pair.Value[0].name;
								found.m_iSex = pair.Value[0].sex;
								found.m_iLevel = pair.Value[0].level;
								found.m_iHead = pair.Value[0].icon;
								found.m_isFriend = (pair.Value[0].channel == 3);
								found.m_bHasMsg = true;
								found.m_area = pair.Value[0].area;
								ref_src.Add(found);
							}
							found.m_bHasOfflineMsg = true;
						}
					}
				}
			}
			// Called with no id, it only refreshes the "ChatOfflineMsg" state from the unread id
			// lists.
			ResetOfflineMsg();
		}

		/// <summary>
		/// Offline records get an empty audio object and no player record, and have no hero type,
		/// vip level field or head frame set.
		/// </summary>
		private static ChatRecord ConvertASToCR(toc_player_offline_chat_msg.offline_msg tempMsg) {
			return new ChatRecord()
			{
				m_iHead = tempMsg.icon,
				m_strName = tempMsg.name,
				m_strChatInfo = tempMsg.msg,
				m_audio = new p_audio_chat(),
				m_iPlayerId = tempMsg.from,
				m_iSex = tempMsg.sex,
				m_eMrbType = (MemberManager.MEMBER_TYPE)tempMsg.vip_level,
				m_eChannel = (CHAT_CHANNEL)tempMsg.channel,
				m_isMyself = tempMsg.from == 젟.젮졥,
				m_area = tempMsg.area
			};
		}

		/// <summary>
		/// Removes the id from the unread ids of the chosen side and clears the message flag on
		/// every matching entry in that side's list.
		/// </summary>
		public static void RemoveRecentPlayer(long id, bool isFriendlist) {
			int index;
			if (isFriendlist) {
				index = recentlyFriend.IndexOf(id);
				if (index > -1) {
					recentlyFriend.RemoveAt(index);
				}
				foreach(젘 item in recentlyFriend_list) {
					if (item.m_iPlayerId == id) {
						item.m_bHasMsg = false;
					}
				}
			} else {
				index = recentlyGuest.IndexOf(id);
				if (index > -1) {
					recentlyGuest.RemoveAt(index);
				}
				foreach(젘 item in recentlyGuest_list) {
					if (item.m_iPlayerId == id) {
						item.m_bHasMsg = false;
					}
				}
			}
		}
	}
}
