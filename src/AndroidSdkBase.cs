/*
 * Connects the game to a native Android SDK layer. Outgoing requests are PlatformAPI.Call
 * invocations that pass a native method name and a positional argument array. Incoming results
 * arrive as single-string Android* methods on this component: Init hands the native side this
 * GameObject's name so it can route those callbacks here. Init first copies channel ids from
 * Global.Dic into SdkManager statics. The login, switch-user and logout callbacks rewrite those
 * statics and dispatch GameDispatcher events. The speech, share, pay and picture callbacks update
 * the UI or send server messages. Speech and sharing are gated by m_supportFuncDic, which
 * AndroidSdkInitSupprotFunction fills, and by SdkManager.IsSupportFunction.
 */
using System;
using System.Collections.Generic;
using System.IO;
using GameCore;
using UnityEngine;

public class AndroidSdkBase : SdkBase
{
	// Channel subclasses set their own parameters here before Init reads them.
	protected virtual void InitSdkParam() { }

	/// <summary>
	/// InitSdkParam runs first so a subclass's values are in place before anything is read. The
	/// next two steps must stay in this order: the callback object name must be registered before
	/// any native callback can reach this component, and the supported-function request comes last.
	/// </summary>
	public override void Init()
	{
		this.InitSdkParam();
		// int.Parse throws on a value that is present but not numeric. A missing key falls back to
		// the default "0". The channel id below instead uses TryParse, so a value such as "abc"
		// quietly becomes 0.
		SdkManager.m_pid = int.Parse(Global.Dic.GetValue("fn_pid", "0").ToString());
		SdkManager.m_fnpidraw = int.Parse(Global.Dic.GetValue("fn_rawpid", "0").ToString());
		SdkManager.m_fngid = Global.Dic.GetValue("fn_gameId", "").ToString();
		if (!int.TryParse(Global.Dic.GetValue("fn_channelId", "").ToString(), out SdkManager.m_fnChannelId))
		{
			SdkManager.m_fnChannelId = 0;
		}
		SdkManager.fn_channelName = Global.Dic.GetValue("fn_channelName", "").ToString();
		this.SetCallbackUnityObjectName(base.gameObject.name);
		this.SetDebug(true);
		this.InitSupportFuncCallBackUnity();
	}

	public void SetDebug(bool isDebug)
	{
		PlatformAPI.Call("setDebug", new object[]
		{
			isDebug.ToString()
		});
	}

	public void SetCallbackUnityObjectName(string gameObjectName)
	{
		PlatformAPI.Call("setAndroidCallbackUnityObjectName", new object[]
		{
			gameObjectName
		});
	}

	public void InitSupportFuncCallBackUnity()
	{
		PlatformAPI.Call("initSupportFuncCallBackUnity", new object[0]);
	}

	/// <summary>
	/// Unity reports the Android back button as KeyCode.Escape, so every back press opens the
	/// native exit dialog.
	/// </summary>
	public void Update()
	{
		if (UnityEngine.Input.GetKeyDown(KeyCode.Escape))
		{
			this.ShowExitDialog();
		}
	}

	public override void Login()
	{
		PlatformAPI.Call("login", new object[0]);
	}

	public override string GetRecentLoginServer()
	{
		return PlatformAPI.Call<string>("GetRecentLoginServer", new object[0]);
	}

	public override void SetRecentLoginServer(string serverlistStr)
	{
		PlatformAPI.Call("SetRecentLoginServer", new object[]
		{
			serverlistStr
		});
	}

	/// <summary>
	/// The PayMentInfo fields are forwarded by position. Reordering an array changes which value
	/// the native pay method reads in each slot.
	/// </summary>
	public override void Pay(PayMentInfo info)
	{
		PlatformAPI.Call("pay", new object[]
		{
			info.productName,
			info.productDesc,
			info.price,
			info.productCount,
			info.rate,
			info.productId,
			info.coinName,
			info.serverId,
			info.roleName,
			info.roleId,
			info.level,
			info.callbackInfo
		});
		PlatformAPI.Call("pay", new object[]
		{
			SdkManager.m_uid,
			info.productName,
			info.productDesc,
			info.price,
			info.productCount,
			info.rate,
			info.productId,
			info.coinName,
			info.serverId,
			info.roleName,
			info.roleId,
			info.level,
			info.callbackInfo
		});
	}

	public override void SelectPic()
	{
		PlatformAPI.Call("selectPic", new object[0]);
	}

	public override void SelfiePic()
	{
		PlatformAPI.Call("selfiePic", new object[0]);
	}

	public override void Logout()
	{
		PlatformAPI.Call("logout", new object[0]);
	}

	/// <summary>
	/// Only the types "wechat_friends" (log 0) and "wechat_moments" (log 1) write a share log and
	/// reset SdkManager.m_logFrom to -1. Any other type is still forwarded to ShareCapture, with no
	/// log. The eight arguments follow the same order as in MultipleShare.
	/// </summary>
	public override void WeixinShare(string type, string imagePath)
	{
		if (type.Equals("wechat_friends"))
		{
			this.sendWeixinShareLog(0);
			SdkManager.m_logFrom = -1;
		}
		else if (type.Equals("wechat_moments"))
		{
			this.sendWeixinShareLog(1);
			SdkManager.m_logFrom = -1;
		}
		PlatformAPI.Call("ShareCapture", new object[]
		{
			type,
			imagePath,
			SdkManager.m_uid,
			Game.PlayerProxy.playerId.ToString(),
			Game.PlayerProxy.roleData.name,
			Game.PlayerProxy.roleData.level.ToString(),
			SdkManager.m_serverId,
			SdkManager.m_serverName
		});
	}

	/// <summary>
	/// The platform tag is "yyb" when SdkManager.m_pid is 166; otherwise it is the enum name
	/// "android". The server message maps its fields as log_typ=fromType, log_n1=shareBtn,
	/// log_n2=shareType, log_s1=platform and log_s2=chooseType.
	/// </summary>
	public void sendAndroidLogToServer(int fromType, int shareBtn, int shareType, string chooseType)
	{
		string platform = string.Empty;
		if (SdkManager.m_pid == 166)
		{
			platform = "yyb";
		}
		else
		{
			platform = EnumPlatform.android.ToString();
		}
		UnityEngine.Debug.Log(string.Format("sendAndroidLogToServer:fromType{0},shareBtn{1},shareType{2},chooseType{3}", new object[]
		{
			fromType.ToString(),
			shareBtn,
			shareType,
			chooseType
		}));
		NetClient.Send(new tos_player_log_misc
		{
			log_typ = fromType,
			log_n1 = shareBtn,
			log_n2 = shareType,
			log_s1 = platform,
			log_s2 = chooseType
		});
	}

	/// <summary>
	/// The "saved" tip appears before the native save is requested and does not depend on its
	/// result. SaveFileToPhotoLib instead reports its outcome through
	/// AndroidSdkSaveFileToPhotoLibResult.
	/// </summary>
	public override void SaveCapture(string imagePath)
	{
		this.DebugLog("SaveCapture--");
		TipManager.Instance().ShowTip("Already saved to photo album");
		PlatformAPI.Call("saveCaptureToAlbum", new object[]
		{
			imagePath
		});
	}

	/// <summary>
	/// Sends the same eight ShareCapture arguments as WeixinShare but writes no share log. The
	/// Debug.Log line prints those values in the same order.
	/// </summary>
	public override void MultipleShare(string type, string imagePath)
	{
		UnityEngine.Debug.Log(string.Format("MultipleShare:{0},{1},{2},{3},{4},{5},{6},{7}", new object[]
		{
			type,
			imagePath,
			SdkManager.m_uid,
			Game.PlayerProxy.playerId.ToString(),
			Game.PlayerProxy.roleData.name,
			Game.PlayerProxy.roleData.level.ToString(),
			SdkManager.m_serverId,
			SdkManager.m_serverName
		}));
		PlatformAPI.Call("ShareCapture", new object[]
		{
			type,
			imagePath,
			SdkManager.m_uid,
			Game.PlayerProxy.playerId.ToString(),
			Game.PlayerProxy.roleData.name,
			Game.PlayerProxy.roleData.level.ToString(),
			SdkManager.m_serverId,
			SdkManager.m_serverName
		});
	}

	/// <summary>
	/// The gate uses the static SdkManager.IsSupportFunction, not this class's own dictionary. An
	/// unsupported platform gets the "no such function" UI and no native call. A null or empty info
	/// is sent as "".
	/// </summary>
	public override void GetShareData(string type, string info = null)
	{
		if (!SdkManager.IsSupportFunction("GetShare"))
		{
			UIManager.ShowNoThisFunc();
			return;
		}
		PlatformAPI.Call("GetShareData", new object[]
		{
			type,
			SdkManager.m_uid,
			Game.PlayerProxy.playerId.ToString(),
			Game.PlayerProxy.roleData.name,
			Game.PlayerProxy.roleData.level.ToString(),
			SdkManager.m_serverId,
			SdkManager.m_serverName,
			(!string.IsNullOrEmpty(info)) ? info : ""
		});
	}

	public override void SaveFileToPhotoLib(string url)
	{
		PlatformAPI.Call("SaveFileToPhotoLib", new object[]
		{
			url
		});
	}

	public override void CopyToClipBoard(string value)
	{
		PlatformAPI.Call("CopyToClipBoard", new object[]
		{
			value
		});
	}

	public void UploadPic(string path)
	{
		PlatformAPI.Call("uploadPic", new object[]
		{
			path
		});
	}

	/// <summary>
	/// The aspect and size values are passed to the native crop unchanged. Their defaults are a 1:1
	/// aspect and width and height of 0.
	/// </summary>
	public void CropPic(string inputPath, string outputPath, int aspectW = 1, int aspectH = 1, int width = 0, int height = 0)
	{
		PlatformAPI.Call("cropPic", new object[]
		{
			inputPath,
			outputPath,
			aspectW,
			aspectH,
			width,
			height
		});
	}

	/// <summary>
	/// Builds one '#'-separated record per config line and joins the records with '@' into a single
	/// native string. A configured month, day, hour or minute of 0 is replaced by the current
	/// value, so 0 always means "now" and never midnight or minute zero. The year is always the
	/// current one. Example: now is 3 March 10:42 and the line is month 0, day 15, hour 20, minute
	/// 0. That builds 15 March 20:42, which is then converted by ServerToClientTime. int.Parse
	/// throws on a non-numeric field, and an impossible date such as month 2, day 30 makes the
	/// DateTime constructor throw.
	/// </summary>
	public void LocalPush()
	{
		ConfigLocalPushLine[] dataArr = ConfigManager.GetConfig<ConfigLocalPush>().m_dataArr;
		// With an empty config, no native call is made at all, so localPushStart never receives an
		// empty string.
		if (dataArr.Length == 0)
		{
			return;
		}
		string[] array = new string[dataArr.Length];
		DateTime nowTime = TimeUtil.GetNowTime();
		for (int i = 0; i < dataArr.Length; i++)
		{
			ConfigLocalPushLine configLocalPushLine = dataArr[i];
			int month = int.Parse(configLocalPushLine.month);
			month = ((month == 0) ? nowTime.Month : month);
			int day = int.Parse(configLocalPushLine.day);
			day = ((day == 0) ? nowTime.Day : day);
			int hour = int.Parse(configLocalPushLine.hour);
			hour = ((hour == 0) ? nowTime.Hour : hour);
			int minute = int.Parse(configLocalPushLine.minute);
			minute = ((minute == 0) ? nowTime.Minute : minute);
			DateTime dateTime = new DateTime(nowTime.Year, month, day, hour, minute, 0);
			dateTime = TimeUtil.ServerToClientTime(dateTime);
			array[i] = string.Format("{0}#{1}#{2}#{3}#{4}#{5}#{6}#{7}#{8}", new object[]
			{
				configLocalPushLine.ID,
				configLocalPushLine.type,
				configLocalPushLine.title,
				configLocalPushLine.content,
				dateTime.Month.ToString(),
				dateTime.Day.ToString(),
				dateTime.Hour.ToString(),
				dateTime.Minute.ToString(),
				configLocalPushLine.isActive
			});
			this.DebugLog("noticeInfo:" + configLocalPushLine.ID);
		}
		string notices = string.Join("@", array);
		this.DebugLog(notices);
		PlatformAPI.Call("localPushStart", new object[]
		{
			notices
		});
	}

	public void ShowBBS()
	{
		PlatformAPI.Call("showBBS", new object[0]);
	}

	public override void ShowPopPage()
	{
		UnityEngine.Debug.Log("android platform__PlatformAPI.Call. showPopPage");
		PlatformAPI.Call("showPopPage", new object[0]);
	}

	public override void inviteToVK(int friendId)
	{
		base.inviteToVK(friendId);
	}

	public override void ShowStorePraise()
	{
		PlatformAPI.Call("GoogleStorePraiseGuide", new object[0]);
	}

	/// <summary>
	/// This platform always reports that the comment prompt should not be shown.
	/// </summary>
	public override bool isGoToComment()
	{
		return false;
	}

	public override void JoinVkCenter()
	{
	}

	public override void LogLoginFinish(string userId)
	{
		PlatformAPI.Call("logLoginFinish", new object[]
		{
			userId
		});
	}

	public override void LogSelectServer(string roleLevel, string userName, string serverId)
	{
		PlatformAPI.Call("logSelectServer", new object[]
		{
			roleLevel,
			userName,
			serverId
		});
	}

	public override void LogCreateRole(string roleId, string roleName, string serverId, string serverName)
	{
		PlatformAPI.Call("logCreateRole", new object[]
		{
			roleId,
			roleName,
			serverId,
			serverName
		});
	}

	public override void LogEnterGame(string roleId, string roleName, string roleLevel, string serverId, string serverName)
	{
		PlatformAPI.Call("logEnterGame", new object[]
		{
			roleId,
			roleName,
			roleLevel,
			serverId,
			serverName
		});
	}

	public override void LogRoleLevel(string roleLevel, string serverId)
	{
		PlatformAPI.Call("logRoleLevel", new object[]
		{
			roleLevel,
			serverId
		});
	}

	public void TP2OnUserLogin(int accountType, int worldId, string openId, string roleId)
	{
		PlatformAPI.Call("TP2OnUserLogin", new object[]
		{
			accountType,
			worldId,
			openId,
			roleId
		});
	}

	public void TP2SDKSetPopupOptions(int options)
	{
		PlatformAPI.Call("TP2SDKSetPopupOptions", new object[]
		{
			options
		});
	}

	public void ShowFloatBar()
	{
		PlatformAPI.Call("showFloatBar", new object[0]);
	}

	public void SetOauthInfo(string oauthInfo)
	{
		PlatformAPI.Call("setOauthInfo", new object[]
		{
			oauthInfo
		});
	}

	public void HideFloatBar()
	{
		PlatformAPI.Call("hideFloatBar", new object[0]);
	}

	/// <summary>
	/// Returns true only when the name was reported and its value was true. Names never reported,
	/// including every name before the support list arrives, return false.
	/// </summary>
	public bool IsSupportFunction(string functionName)
	{
		return this.m_supportFuncDic.ContainsKey(functionName) && this.m_supportFuncDic[functionName];
	}

	public void ShowExitDialog()
	{
		PlatformAPI.Call("showExitDialog", new object[0]);
	}

	/// <summary>
	/// Copies the icon from streaming assets into the external cache once. After that, the existing
	/// copy is returned even if the source file changes. File.Copy throws when the source is
	/// missing and the target does not yet exist.
	/// </summary>
	public string GetIconPath(string fileName = "icon.png")
	{
		string srcPath = Application.streamingAssetsPath + "/Icon/" + fileName;
		Logger.Error("src icon path:" + srcPath, null);
		Logger.Error("file exist" + ((!File.Exists(srcPath)) ? "no" : "yes"), null);
		string targetPath = ResourceManager.ExternalCacheDir + fileName;
		Logger.Error("target icon path:" + targetPath, null);
		if (!File.Exists(targetPath))
		{
			File.Copy(srcPath, targetPath);
		}
		return targetPath;
	}

	public void SwitchUser()
	{
		PlatformAPI.Call("switchUser", new object[0]);
	}

	public void ReleaseSDKAndExitApp()
	{
		PlatformAPI.Call("releaseSDKAndExitApp", new object[0]);
	}

	public void CheckUpdate()
	{
		// AndroidCheckUpdate hides this mask again when the native check reports back.
		UIManager.ShowMask("Checking update...", 8f);
		PlatformAPI.Call("checkUpdate", new object[0]);
	}

	/// <summary>
	/// The config argument is ignored. The status becomes INITIALIZED only if "showSpeaker" or
	/// "showSpeaker2" is already marked supported. If this runs before the support list arrives, it
	/// leaves speech at NONE, and ShowSpeaker and CloseSpeaker then return without a call.
	/// </summary>
	public override void InitSpeaker(string config)
	{
		this._speech_status = ((!(this.IsSupportFunction("showSpeaker2") || this.IsSupportFunction("showSpeaker"))) ? EnumSpeechStatus.NONE : EnumSpeechStatus.INITIALIZED);
	}

	/// <summary>
	/// The url argument is ignored. The native recorder is given ChatHandler.recordAudioSpeechFile,
	/// the same path AndroidSdkOnSpeechSuccess later reads back.
	/// </summary>
	public override void ShowSpeaker(bool builtin_ui = false, string url = null)
	{
		if (!base.IsSpeechInitialized())
		{
			return;
		}
		PlatformAPI.Call("showSpeaker", new object[]
		{
			builtin_ui.ToString(),
			global::졶.ChatHandler.recordAudioSpeechFile
		});
	}

	public override void CloseSpeaker(bool keep_recog)
	{
		if (!base.IsSpeechInitialized())
		{
			return;
		}
		PlatformAPI.Call("closeSpeaker", new object[0]);
	}

	/// <summary>
	/// Unlike ShowSpeaker, this checks the support flags directly rather than the speech status.
	/// FileMode.Create truncates any earlier clip, and the stream is flushed and closed before
	/// playSpeech so the native player reads the complete file. A null data array throws at
	/// data.Length.
	/// </summary>
	public override void PlaySpeech(byte[] data)
	{
		if (!this.IsSupportFunction("showSpeaker2") && !this.IsSupportFunction("showSpeaker"))
		{
			return;
		}
		FileStream fileStream = File.Open(global::졶.ChatHandler.sendAudioSpeechFile, FileMode.Create);
		fileStream.Write(data, 0, data.Length);
		fileStream.Flush();
		fileStream.Close();
		PlatformAPI.Call("playSpeech", new object[]
		{
			global::졶.ChatHandler.sendAudioSpeechFile
		});
	}

	public override void StopSpeech()
	{
		if (!this.IsSupportFunction("showSpeaker2") && !this.IsSupportFunction("showSpeaker"))
		{
			return;
		}
		PlatformAPI.Call("stopSpeech", new object[0]);
	}

	public override void openCustomerServices(string serverId, string roleId)
	{
	}

	public void ShowChuShouTV()
	{
		PlatformAPI.Call("showChuShouTV", new object[0]);
	}

	public void IsSupportChuShouTV()
	{
		PlatformAPI.Call("isSupportChuShouTV", new object[0]);
	}

	public void JmOpenGM()
	{
		PlatformAPI.Call("JmOpenGM", new object[0]);
	}

	public override void JmAccountSetting()
	{
		PlatformAPI.Call("JmAccountSetting", new object[0]);
	}

	public override void ShowAssistant(string serverId)
	{
	}

	public override void JoinVkOrFacebook()
	{
		base.JoinVkOrFacebook();
	}

	public override void ShareVkOrFacebook(string url, string title, string image, string desc)
	{
		base.ShareVkOrFacebook(url, title, image, desc);
	}

	public override void InviteFriendVkOrFacebook()
	{
		base.InviteFriendVkOrFacebook();
	}

	public override void ShareVkOrFacebookBattle(string url, string title, string image, string desc)
	{
	}

	public override void OpenFacebook()
	{
		base.OpenFacebook();
	}

	/// <summary>
	/// Runs the base behaviour first and then asks the native side for the friend list.
	/// </summary>
	public override void GetFbFriendsWithAppInstall()
	{
		base.GetFbFriendsWithAppInstall();
		PlatformAPI.Call("GetFbFriendsWithAppInstall", new object[0]);
	}

	public void showLeaderboards()
	{
		PlatformAPI.Call("showLeaderboards", new object[0]);
	}

	public void showAchievements()
	{
		PlatformAPI.Call("showAchievements", new object[0]);
	}

	public void GoogleSignIn()
	{
		PlatformAPI.Call("GoogleSignIn", new object[0]);
	}

	public void GoogleSignOut()
	{
		PlatformAPI.Call("SignOut", new object[0]);
	}

	public void unLockAchievements(string achieveStr)
	{
		PlatformAPI.Call("unLockAchievements", new object[]
		{
			achieveStr
		});
	}

	public void submitScore(string leaderboard_id, long score)
	{
		PlatformAPI.Call("submitScore", new object[]
		{
			leaderboard_id,
			score
		});
	}

	/// <summary>
	/// Only achievements whose stat is 2 or 3 are unlocked. Entries without a config line or
	/// without a GooglePlayId are skipped. Every call resends all qualifying unlocks, so repeated
	/// calls repeat the same native requests.
	/// </summary>
	public void UpdateAchievement()
	{
		Dictionary<int, p_achievement> dicAchievement = AchieveManager.m_dicAchievement;
		foreach (KeyValuePair<int, p_achievement> keyValuePair in dicAchievement)
		{
			p_achievement value = keyValuePair.Value;
			if (value.stat == 2 || value.stat == 3)
			{
				ConfigAchievementLine line = ConfigManager.GetConfig<ConfigAchievement>().GetLine(value.id);
				if (line != null && !string.IsNullOrEmpty(line.GooglePlayId))
				{
					this.unLockAchievements(line.GooglePlayId);
				}
			}
		}
	}

	/// <summary>
	/// param is unused. The tip panel's first button opens leaderboards and its second opens
	/// achievements. The achievement unlocks and the three scores (level, permanent hero count,
	/// honor) are then pushed each time this callback fires; each int is widened to long for
	/// submitScore.
	/// </summary>
	public void AndroidGmsConnect(string param)
	{
		UIManager.ShowTipPanel("Google Service", delegate
		{
			this.showLeaderboards();
		}, delegate
		{
			this.showAchievements();
		}, true, true, "Rank", "Achievement", 0f, 0, null);
		UIManager.PopPanel<PanelGoogle>(null, true, null, false);
		this.UpdateAchievement();
		this.submitScore(GoogleServerLvlRank, Game.PlayerProxy.roleData.level);
		this.submitScore(GoogleServerHeroCntRank, Game.PlayerProxy.roleData.forever_hero_count);
		this.submitScore(GoogleServerHonorRank, Game.PlayerProxy.roleData.honor);
	}

	public void AndroidSdkInitSuccess(string msg)
	{
		this.SdkLogger("AndroidSdkInitSuccess", msg);
	}

	/// <summary>
	/// Besides logging locally, the failure text is sent to the log server under code 1101.
	/// </summary>
	public void AndroidSdkInitFailed(string msg)
	{
		this.SdkLogger("AndroidSdkInitFailed", msg);
		Driver.SendLogServer(1101, msg, new object[0]);
	}

	/// <summary>
	/// msg must be a JSON object carrying name, uid and ext. ext is itself a JSON string carrying
	/// fnpid, fnpidraw and fngid, and these override the values Init read from Global.Dic. Example:
	/// ext {"fnpid":7} gives m_pid 7, m_fnpidraw 0 and m_fngid "". If either string is not a JSON
	/// object, the as-cast yields null and the following Str or Int call throws.
	/// </summary>
	public void AndroidLoginComplete(string msg)
	{
		CDict cdict = CJsonHelper.Load(msg) as CDict;
		SdkManager.m_userName = cdict.Str("name", "");
		SdkManager.m_uid = cdict.Str("uid", "");
		SdkManager.m_ext = cdict.Str("ext", "");
		CDict cdict2 = CJsonHelper.Load(SdkManager.m_ext) as CDict;
		SdkManager.m_pid = cdict2.Int("fnpid", 0);
		SdkManager.m_fnpidraw = cdict2.Int("fnpidraw", 0);
		SdkManager.m_fngid = cdict2.Str("fngid", "");
		this.SdkLogger("AndroidLoginComplete", msg);
		this.ShowFloatBar();
		UIManager.HideMask();
		// The flag is cleared before dispatching, so login_verify fires once per expired token,
		// and it always fires before login_platform_complete.
		if (SdkManager.TokeyOverdue)
		{
			SdkManager.TokeyOverdue = false;
			GameDispatcher.Dispatch("login_verify");
		}
		GameDispatcher.Dispatch("login_platform_complete");
	}

	/// <summary>
	/// Clears the stored login, shows the native message as a tip, reports it under code 1102 and
	/// hides any waiting mask.
	/// </summary>
	public void AndroidLoginError(string msg)
	{
		SdkManager.ClearLoginInfo();
		TipManager.Instance().ShowTip(msg);
		this.SdkLogger("AndroidLoginError", msg);
		Driver.SendLogServer(1102, msg, new object[0]);
		UIManager.HideMask();
	}

	public void AndroidSdkSelectPicSuccess(string msg)
	{
		this.SdkLogger("选择图片：", msg);
	}

	public void AndroidSdkSelectPicFail(string msg)
	{
		TipManager.Instance().ShowTip("Failed to select image" + msg);
	}

	public void AndroidSdkUploadPicSuccess(string msg)
	{
		CDict cdict = CJsonHelper.Load(msg) as CDict;
		this.SdkLogger("上传图片成功,返回url：", cdict.Str("url", ""));
	}

	public void AndroidSdkUploadPicFail(string msg)
	{
		TipManager.Instance().ShowTip("Failed to upload image" + msg);
	}

	public void AndroidSdkSelfiePicSuccess(string msg)
	{
		this.SdkLogger("自拍选择图片路径：", msg);
	}

	public void AndroidSdkCropPicSuccess(string msg)
	{
		CDict cdict = CJsonHelper.Load(msg) as CDict;
		this.SdkLogger("裁剪图片返回路径：", cdict.Str("outputPath", ""));
	}

	/// <summary>
	/// Unlike AndroidLoginComplete, only fnpid is taken from ext, so m_fnpidraw and m_fngid keep
	/// their earlier values. The client returns to login before login_platform_complete is
	/// dispatched.
	/// </summary>
	public void AndroidSwitchUserSuccess(string msg)
	{
		CDict cdict = CJsonHelper.Load(msg) as CDict;
		SdkManager.m_userName = cdict.Str("name", "");
		SdkManager.m_uid = cdict.Str("uid", "");
		SdkManager.m_ext = cdict.Str("ext", "");
		CDict cdict2 = CJsonHelper.Load(SdkManager.m_ext) as CDict;
		SdkManager.m_pid = cdict2.Int("fnpid", 0);
		NetClient.BackToLogin(true);
		this.ShowFloatBar();
		this.SdkLogger("AndroidSwitchUserSuccess", msg);
		GameDispatcher.Dispatch("login_platform_complete");
	}

	/// <summary>
	/// Clears the login state and returns to the login screen. The float bar is shown again
	/// afterwards.
	/// </summary>
	public void AndroidLoginOutSuccess(string msg)
	{
		SdkManager.ClearLoginInfo();
		UIManager.HideMask();
		NetClient.BackToLogin(true);
		this.ShowFloatBar();
		this.SdkLogger("AndroidLoginOutSuccess", msg);
	}

	public void AndroidCheckUpdate(string msg)
	{
		this.SdkLogger("AndroidCheckUpdate", msg);
		UIManager.HideMask();
		GameDispatcher.Dispatch("sdk_check_update_complete");
	}

	public void AndroidSdkPaySuccess(string msg)
	{
		this.SdkLogger("AndroidSdkPaySuccess", msg);
		Game.PlayerProxy.RequestRechargeInfo();
		UIManager.HideMask();
		NetClient.Send(new tos_player_first_recharge_data());
		NetClient.Send(new tos_player_recharge_welfare_list());
		int num = 0;
		string[] array = msg.Split(new char[]
		{
			'|'
		});
		if (array.Length > 0 && int.TryParse(array[0], out num))
		{
			TDRecharge tdrecharge = (num > 0) ? ConfigManager.GetConfig<ConfigRecharge>().GetLine(num) : null;
			if (tdrecharge != null && tdrecharge.Associator > 0)
			{
				UIManager.PopPanel<PanelMemberEffect>(new object[]
				{
					tdrecharge.Associator
				}, true, null, false);
			}
		}
	}

	/// <summary>
	/// msg is a flat list of name/value pairs separated by the character with code 1. Example:
	/// "GetShare", "true", "showSpeaker", "false" stores GetShare=true and showSpeaker=false. Only
	/// the exact text "true" counts as true, so "True" is false. A later duplicate overwrites an
	/// earlier one. With an odd count, the complete pairs before the trailing name are kept, and
	/// then an error is logged.
	/// </summary>
	public void AndroidSdkInitSupprotFunction(string msg)
	{
		this.SdkLogger("AndroidSdkInitSupprotFunction", msg);
		string[] array = msg.Split(new char[]
		{
			Convert.ToChar(1)
		});
		for (int i = 0; i < array.Length; i += 2)
		{
			string funcName = array[i];
			if (i + 1 >= array.Length)
			{
				base.DebugError("AndroidSdkInitSupprotFunction 数组越界");
				return;
			}
			string valueText = array[i + 1];
			bool value = valueText == "true";
			if (!this.m_supportFuncDic.ContainsKey(funcName))
			{
				this.m_supportFuncDic.Add(funcName, value);
			}
			else
			{
				this.m_supportFuncDic[funcName] = value;
			}
		}
	}

	/// <summary>
	/// A first field of "1" means success and expects the link in field two and the QR image in
	/// field three. Any other status shows field two as the tip when present, or a default text
	/// otherwise.
	/// </summary>
	private void AndroidGetCodeSuccess(string msg)
	{
		string[] array = msg.Split(new char[]
		{
			'|'
		});
		if (array[0] == "1")
		{
			Singleton<proxy_share>.Instance.link = array[1];
			Singleton<proxy_share>.Instance.qrcode_img = array[2];
			GameDispatcher.Dispatch("proxy_event_share_data_updated");
		}
		else
		{
			TipManager.Instance().ShowTip((array.Length > 1) ? array[1] : "Failed to obtain game sharing address");
		}
	}

	private void AndroidShareLinkSuccess(string msg)
	{
		NetClient.Send(new tos_player_notify_share_link());
		TipManager.Instance().ShowTip("Shared");
	}

	private void AndroidShareLinkFail(string msg)
	{
		TipManager.Instance().ShowTip("Failed to share");
	}

	private void AndroidShareLinkCancel(string msg)
	{
	}

	/// <summary>
	/// If no recording file exists, null is cached. Listeners to sdk_speech_complete receive 1 with
	/// the native message here and 0 on error.
	/// </summary>
	public void AndroidSdkOnSpeechSuccess(string msg)
	{
		byte[] recogData = null;
		if (File.Exists(global::졶.ChatHandler.recordAudioSpeechFile))
		{
			recogData = File.ReadAllBytes(global::졶.ChatHandler.recordAudioSpeechFile);
		}
		global::졶.ChatHandler.SetRecordAudioCache(recogData);
		GameDispatcher.Dispatch<int, string>("sdk_speech_complete", 1, msg);
	}

	public void AndroidSdkOnSpeechError(string msg)
	{
		GameDispatcher.Dispatch<int, string>("sdk_speech_complete", 0, msg);
	}

	public void AndroidSdkOnSpeechBegin(string msg)
	{
	}

	/// <summary>
	/// msg is the volume level as plain integer text; int.Parse throws on anything else.
	/// </summary>
	public void AndroidSdkOnSpeechVolumeChanged(string msg)
	{
		PanelSpeechSpeaker.UpdateSpeaker(int.Parse(msg));
	}

	public void AndroidSdkOnSpeechEnd(string msg)
	{
		PanelSpeechSpeaker.showSpeaker(1);
	}

	public void AndroidSdkOnSpeechPlayComplete(string msg)
	{
	}

	public void AndroidSdkOnGetGetuiClientId(string msg)
	{
		SdkManager.m_getuiClientId = msg;
		this.SdkLogger("AndroidSdkOnGetGetuiClientId", msg);
	}

	/// <summary>
	/// Reads the same "status|link|qr" format as AndroidGetCodeSuccess. On success it also tells
	/// the server the share succeeded.
	/// </summary>
	public void AndroidSdkGetShareDataResult(string msg)
	{
		string[] array = msg.Split(new char[]
		{
			'|'
		});
		if (array[0] == "1")
		{
			Singleton<proxy_share>.Instance.link = array[1];
			Singleton<proxy_share>.Instance.qrcode_img = array[2];
			GameDispatcher.Dispatch("proxy_event_share_data_updated");
			NetClient.Send(new tos_player_share_success());
		}
		else
		{
			TipManager.Instance().ShowTip((array.Length > 1) ? array[1] : "Failed to obtain game sharing address");
		}
	}

	/// <summary>
	/// 1 means the album permission is missing, 2 means a file data error, and any other number
	/// counts as saved. Non-numeric text makes int.Parse throw.
	/// </summary>
	public void AndroidSdkSaveFileToPhotoLibResult(string msg)
	{
		int result = int.Parse(msg);
		if (result == 1)
		{
			UIManager.ShowTipPanel("Failed. It requires the photo album's permission.", (string)null);
		}
		else if (result == 2)
		{
			UIManager.ShowTipPanel("File data error", (string)null);
		}
		else
		{
			TipManager.Instance().ShowTip("Already saved to photo album");
		}
	}

	private void AndroidSdkIsSupportShowPopPage(string msg)
	{
	}

	public void AndroidSdkIsSupportChuShouTV(string msg)
	{
	}

	/// <summary>
	/// Maps native function names to their supported flag. It starts empty, is written only by
	/// AndroidSdkInitSupprotFunction and is read by IsSupportFunction.
	/// </summary>
	private Dictionary<string, bool> m_supportFuncDic = new Dictionary<string, bool>();

	/// <summary>
	/// 432000 seconds is 5 × 86400, five days.
	/// </summary>
	public const int FIVEDAY = 432000;
}
