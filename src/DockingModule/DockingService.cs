/*
 * Bridges the game to a native docking plugin. Initialize creates a plugin context with OnResponse
 * as its callback, passing a JSON dict of SdkManager IDs on web and a fixed path string otherwise.
 * Outgoing calls fill the shared static dictTemplate, serialize it to JSON, and pass it through
 * SendRequest and Request to the plugin, so each sender must fill the template just before
 * sending. Plugin callbacks are copied into CMessage objects and queued; Update drains the queue
 * through MessageQueue.RunMessages into OnMessage. Requests are dropped until OnMessage sees
 * response ID 0 and sets isReady.
 */
namespace DockingModule
{
    using System;
    using System.Runtime.InteropServices;
    using System.Text;
    using UnityEngine;

    /// <summary>
    /// 对接服务
    /// </summary>
    public class DockingService
    {
        /// <summary>
        /// Set only by OnMessage on response ID 0. While it is false, SendRequest logs an error and
        /// sends nothing, though Request itself checks only for a context.
        /// </summary>
        public static bool isReady = false;

        /// <summary>
        /// 4399sdk对接
        /// </summary>
        protected static IntPtr m_pContext = IntPtr.Zero;

        #region docking log

        const string openGameLogEvent = "OpenGame";
        const string openLoginViewLogEvent = "OpenLoginView";
        const string loginLogEvent = "Login";
        const string createRoleLogEvent = "CreateRole";
        const string selectServerLogEvent = "SelectServer";
        const string levelUpLogEvent = "LevelUp";
        const string onlineLogEvent = "Online";

        private static MessageQueue messageQueue = new MessageQueue();

        /// <summary>
        /// Does nothing if a context already exists, so repeated calls create no second context.
        /// Returns true in every case, including when the plugin throws, so readiness has to be
        /// read from isReady.
        /// </summary>
        public static bool Initialize()
        {
            if (IntPtr.Zero == m_pContext)
            {
                // Seeds the six log keys as empty strings. SendOpenGameLog and
                // SendOpenLoginViewLog don't clear the template, so they always send at least
                // these keys.
                InitJsonValue();
                try
                {
                    if (Driver.m_platform == EnumPlatform.web)
                    {
                        CDict dict = new CDict();

                        dict["cid"] = SdkManager.m_cid;
                        dict["oid"] = SdkManager.m_oid;
                        dict["aid"] = SdkManager.m_aid;
                        dict["fnpid"] = SdkManager.m_pid;
                        dict["fnppid"] = SdkManager.m_fnppid;
                        dict["uid"] = SdkManager.m_uid;
                        dict["fngid"] = SdkManager.m_fngid;
                        dict["fnpidraw"] = SdkManager.m_fnpidraw;

                        string docking = CJsonHelper.Save(dict);
                        Debug.Log("Docking初始化：" + docking);
                        // OnResponse is handed to the plugin as the callback delegate; OnMessage
                        // treats response ID 0 on it as the end of setup.
                        m_pContext = DockingPlugin.CreateDocking(new DockingPlugin.ResponseFunc(OnResponse), docking);
                    }
                    else
                    {
                        // Outside the web platform the plugin gets a fixed path string in place of
                        // the JSON of IDs.
                        m_pContext = DockingPlugin.CreateDocking(new DockingPlugin.ResponseFunc(OnResponse), "D:\\pellador\\qmqs\\game");
                    }
                }
                catch (System.Exception)
                {
                    Debug.Log("Docking初始化失败");
                }
            }
            return true;
        }
        /// <summary>
        /// Returns false without calling the plugin when no context exists, false when the call
        /// throws, and otherwise the plugin's own result. Callers here pass the event name as
        /// szInfo1, the JSON template as szInfo2 and extra data as szInfo3.
        /// </summary>
        public static bool Request(int nReqID, string szInfo1, string szInfo2, string szInfo3)
        {
            Debug.Log("Docking Request : " + szInfo1 + "," + szInfo2);
            if (IntPtr.Zero == m_pContext)
            {
                Debug.Log("not init");
                return false;
            }

            try
            {
                return DockingPlugin.Request(m_pContext, nReqID, szInfo1, szInfo2, szInfo3);
            }
            catch (System.Exception)
            {
                Debug.Log("Docking Request失败");
            }

            return false;
        }
        /// <summary>
        /// Copies len bytes from szInfo into a managed CMessage right away and queues it instead of
        /// handling it here. The lock in MessageQueue lets this run on a thread other than the one
        /// calling Update.
        /// </summary>
        public static void OnResponse(int nRespID, int nRetCode, int nReqID, int nResponseType, IntPtr szInfo, uint len, string szInfo2)
        {
            CMessage pMsg = new CMessage();
            pMsg.nResponseID = nRespID;
            pMsg.nRequestID = nReqID;
            pMsg.nRetCode = nRetCode;
            pMsg.nResponseType = nResponseType;
            string strInfo = Marshal.PtrToStringAnsi(szInfo);
            byte[] byteInfo;
            // With len 0 nothing is copied and a one-byte zero array is stored, so decoding it
            // later gives a single NUL character rather than an empty string.
            if (len > 0)
            {
                byteInfo = new byte[len];
                Marshal.Copy(szInfo, byteInfo, 0, (int)len);
            }
            else
            {
                byteInfo = new byte[1];
            }
            pMsg.strInfo = byteInfo;
            pMsg.nLength = len;
            pMsg.strInfo2 = szInfo2;

            messageQueue.AppendMessage(pMsg);
        }
        /// <summary>
        /// Drains queued callbacks up to the RunMessages cap, so OnMessage and anything it
        /// dispatches run on the thread that calls Update.
        /// </summary>
        public static void Update()
        {
            if (messageQueue.m_dqMessageQueue.Count > 0)
            {
                messageQueue.RunMessages();
            }
        }
        public static void ExecuteMessage(CMessage pMsg)
        {
            OnMessage(pMsg);
        }
        public static void OnMessage(CMessage pMsg)
        {
            // Marks the plugin ready and then sends the logined log. Every request made before
            // this point was dropped by SendRequest's isReady check.
            if (pMsg.nResponseID == 0)
            {//初始化回调
                isReady = true;
                Debug.Log("Docking初始化成功");
                SendLoginedLog();
            }
            else if (pMsg.nResponseID == 1)
            {//请求回调
                if (0 == pMsg.nRetCode)
                {
                    // Request ID 1 is the reply to GetShareData. The body must be JSON with a data
                    // object holding a base64 qrdata string and a url string. A missing qrdata
                    // falls back to an empty string, which decodes to an empty byte array.
                    if (pMsg.nRequestID == 1)
                    {
                        string json = System.Text.Encoding.Default.GetString(pMsg.strInfo);
                        CDict dict = CJsonHelper.Load(json) as CDict;
                        byte[] data = Convert.FromBase64String(dict.Dict("data").Str("qrdata", ""));
                        // The share data is stored and dispatched only while PanelShareFrame is
                        // open; a reply that arrives after it closes is discarded.
                        if (UIManager.IsOpen<PanelShareFrame>())
                        {
                            // Turns escaped slashes into plain ones, so a url text of a\/b becomes
                            // a/b.
                            Singleton<proxy_share>.Instance.link = dict.Dict("data").Str("url", "").Replace("\\/", "/");
                            Singleton<proxy_share>.Instance.qrcode_img = Convert.ToBase64String(data);
                            GameDispatcher.Dispatch<byte[]>("proxy_event_share_data2_updated", data);
                        }
                    }
                    else
                    {
                        string json = System.Text.Encoding.Default.GetString(pMsg.strInfo);
                        Debug.Log("ResponseID_Request callback:, id = " + pMsg.nRequestID + ", strInfo = " + json);
                    }
                }
                else
                {
                    // A non-zero return code is only logged; nothing is dispatched.
                    Debug.Log("返回信息有误，错误码为：" + pMsg.nRetCode);
                }
            }
        }
        /// <summary>
        /// Sets the six log keys to empty strings without removing any other keys already in the
        /// template.
        /// </summary>
        public static void InitJsonValue()
        {
            dictTemplate["eventname"] = "";
            dictTemplate["eventkey"] = "";
            dictTemplate["eventval"] = "";
            dictTemplate["uid"] = "";
            dictTemplate["server"] = "";
            dictTemplate["screen"] = "";
        }
        public static void ClearJson()
        {
            dictTemplate.Clear();
        }
        static void SetJsonValue(string property, string value)
        {
            dictTemplate[property] = value;
        }

        /// <summary>
        /// 发送open_game log
        /// </summary>
        public static void SendOpenGameLog()
        {
            // Writes into whatever dictTemplate already holds, without ClearJson, so keys left by
            // an earlier sender, such as the share fields, go out with this log too.
            SetJsonValue("eventname", "open_game");
            setStatic();
            SendLog();
        }

        /// <summary>
        /// 发送open_login log
        /// </summary>
        public static void SendOpenLoginViewLog()
        {
            // As in SendOpenGameLog, the template is not cleared first.
            SetJsonValue("eventname", "open_login");
            setStatic();
            SendLog();
        }

        /// <summary>
        /// 发送logined log
        /// </summary>
        public static void SendLoginedLog()
        {
            // Because the template is cleared first, this log carries only eventname plus the
            // three keys set by setStatic, not the empty eventkey and eventval that InitJsonValue
            // seeds.
            ClearJson();
            Debug.Log("登录第三方平台");
            SetJsonValue("eventname", "logined");
            setStatic();
            SendLog();
        }

        /// <summary>
        /// 发送select_server log
        /// </summary>
        public static void SendSelectServerLog()
        {
            ClearJson();
            Debug.Log("选择服务器" + SdkManager.m_serverId);
            SetJsonValue("eventname", "select_server");
            setStatic();
            SendLog();
        }

        /// <summary>
        /// 发送create_role log
        /// </summary>
        /// <param name="eventVal"></param>
        public static void SendCreateRoleLog(string eventVal)
        {
            ClearJson();
            Debug.Log("创建角色");
            SetJsonValue("eventname", "create_role");
            SetJsonValue("eventkey", "role");
            SetJsonValue("eventval", eventVal);
            setStatic();
            SendLog();
        }

        /// <summary>
        /// 发送role_level_change
        /// </summary>
        /// <param name="eventVal"></param>
        public static void SendRoleLevelChangeLog(string eventVal)
        {
            // For example, SendRoleLevelChangeLog("12") sends eventname role_level_change,
            // eventkey level and eventval 12, plus uid, server and screen.
            ClearJson();
            Debug.Log("升级");
            SetJsonValue("eventname", "role_level_change");
            SetJsonValue("eventkey", "level");
            SetJsonValue("eventval", eventVal);
            setStatic();
            SendLog();
        }

        public static void SendOnlineLog(string eventVal)
        {
            ClearJson();
            Debug.Log("在线");
            SetJsonValue("eventname", "send_online");
            SetJsonValue("eventkey", "onlne_status");
            SetJsonValue("eventval", eventVal);
            setStatic();
            SendLog();
        }

        /// <summary>
        /// Sends request ID 1 with event name Share; the reply comes back through OnMessage, which
        /// fills the share proxy. Keys set to empty strings are still sent, present but empty.
        /// </summary>
        public static void GetShareData()
        {
            ClearJson();
            // The player must have logged in (Game.PlayerProxy set) before this runs.
            SetJsonValue("roleId", Game.PlayerProxy.playerId.ToString());
            SetJsonValue("roleName", Game.PlayerProxy.roleData.name);
            SetJsonValue("uid", SdkManager.m_uid);
            SetJsonValue("serverName", SdkManager.m_serverName);
            SetJsonValue("callback_info", "");
            SetJsonValue("serverId", SdkManager.m_serverId);
            SetJsonValue("device_id", SystemInfo.deviceUniqueIdentifier);
            SetJsonValue("appVersion", "");
            SetJsonValue("sdkVersion", "");
            SetJsonValue("device", "");
            SetJsonValue("osVersion", "");
            SetJsonValue("nm", "");
            SetJsonValue("mno", "");
            SetJsonValue("areaId", "");
            SetJsonValue("screen", "");
            SetJsonValue("client_id", SdkManager.m_fngid);
            SetJsonValue("deviceType", "");
            SendRequest(1, "Share", "");
        }
        /// <summary>
        /// Unlike GetShareData, this goes through the one-argument SendRequest, so it is sent as
        /// log request ID 4 with ShareEnterGameLog as the event name. The template holds no
        /// eventname key here.
        /// </summary>
        public static void SendShareEnterLog()
        {
            Debug.Log("玩家登陆【分享】");
            ClearJson();
            SetJsonValue("roleId", Game.PlayerProxy.playerId.ToString());
            SetJsonValue("roleName", Game.PlayerProxy.roleData.name);
            SetJsonValue("uid", SdkManager.m_uid);
            SetJsonValue("serverName", SdkManager.m_serverName);
            SetJsonValue("serverId", SdkManager.m_serverId);
            SetJsonValue("roleLevel", Game.PlayerProxy.roleData.level.ToString());
            SetJsonValue("gameId", SdkManager.m_fngid);
            SetJsonValue("did", SystemInfo.deviceUniqueIdentifier);
            SetJsonValue("appVersion", "");
            SetJsonValue("sdkVersion", "");
            SetJsonValue("device", "");
            SetJsonValue("osVersion", "");
            SetJsonValue("nm", "");
            SetJsonValue("mno", "");
            SetJsonValue("areaId", "");
            SetJsonValue("screen", "");
            SetJsonValue("deviceType", "");
            SendRequest("ShareEnterGameLog");
        }
        /// <summary>
        /// Request ID 5 carries imageData as the third plugin argument, outside the JSON template.
        /// </summary>
        public static void PostPicData(string imageData)
        {
            ClearJson();
            SetJsonValue("client_id", SdkManager.m_fngid);
            SetJsonValue("use_type", "1");
            SetJsonValue("upload_type", "1");
            SetJsonValue("image_type", "1");
            SetJsonValue("client_key", "<CLIENT_KEY>");
            SendRequest(5, "", imageData);
        }

        public static void CheckPicData()
        {
            // Request ID 6 sends a template that holds only the url key set below.
            ClearJson();
            SetJsonValue("url", "http:\\/\\/img.example\\/avatar\\/sample.248x248.png");
            SendRequest(6, "", "");
        }
        /// <summary>
        /// 发送log
        /// </summary>
        static void SendLog()
        {
            // Needs an eventname key in dictTemplate; every log sender sets one before calling
            // this.
            SendRequest(dictTemplate["eventname"].ToString());
        }

        /// <summary>
        /// 发送log
        /// </summary>
        /// <param name="eventName"></param>
        static void SendRequest(string eventName)
        {
            // All event logs share request ID 4 and differ only in the event name argument.
            SendRequest(4, eventName);
        }

        public static void setStatic()
        {
            // Overwrites uid, server and screen on every send. Screen is the display resolution,
            // so 1920 by 1080 gives 1920X1080.
            dictTemplate["uid"] = SdkManager.m_uid;
            dictTemplate["server"] = SdkManager.m_platform_server_id;
            dictTemplate["screen"] = Screen.currentResolution.width + "X" + Screen.currentResolution.height;
        }

        /// <summary>
        /// 发送请求
        /// </summary>
        static void SendRequest(int reqId, string eventName, string eventData = "")
        {
            Debug.Log("reqID..." + reqId + ",eventname..." + eventName);
            // The template is serialized before the readiness check. When the plugin is not ready
            // the result is discarded and nothing is kept for later.
            string info = CJsonHelper.Save(dictTemplate);
            if (!isReady)
            {
                Debug.LogError("Docking 还没有准备好");
                return;
            }
            Request(reqId, eventName, info, eventData);
        }

        public static void Destroy()
        {
            try
            {
                // Calls the native destroy only in a player build with SdkManager.Enable set;
                // exceptions from the plugin are logged and swallowed.
                if (!Application.isEditor && SdkManager.Enable)
                {
                    DockingPlugin.DestroyDocking(m_pContext);
                }
            }
            catch (System.Exception)
            {
                Debug.Log("Docking Destroy失败");
            }
        }
        /// <summary>
        /// Shared, mutable request body for every sender in this class. Each send serializes its
        /// current contents, so filling and sending must not be interleaved between senders.
        /// </summary>
        static CDict dictTemplate = new CDict();
        #endregion
    }

    public class MessageQueue
    {
        /// <summary>
        /// 回调消息队列
        /// </summary>
        public System.Collections.Generic.Queue<CMessage> m_dqMessageQueue = new System.Collections.Generic.Queue<CMessage>();

        /// <summary>
        /// Caps one RunMessages call. The check follows the increment, so up to 1001 messages run
        /// per call and the rest wait for the next Update.
        /// </summary>
        const int queueMaxCount = 1000;

        public MessageQueue()
        {
        }

        /// <summary>
        /// 添加消息
        /// </summary>
        /// <param name="pMsg"></param>
        public void AppendMessage(CMessage pMsg)
        {
            // Locks the queue object itself; RunMessages takes the same lock for each dequeue.
            lock (m_dqMessageQueue)
            {
                m_dqMessageQueue.Enqueue(pMsg);
            }
        }

        /// <summary>
        /// 执行队列消息
        /// </summary>
        public void RunMessages()
        {
            int nCount = 0;

            while (true)
            {
                CMessage pMsg = new CMessage();
                bool bIsGetMsg = false;

                // The lock covers only the dequeue, so ExecuteMessage runs unlocked and new
                // callbacks can be appended while a message is being handled.
                lock (m_dqMessageQueue)
                {
                    if (m_dqMessageQueue.Count > 0)
                    {
                        pMsg = m_dqMessageQueue.Dequeue();
                        bIsGetMsg = true;
                    }
                }

                if (bIsGetMsg == false)
                {
                    break;
                }

                DockingService.ExecuteMessage(pMsg);

                ++nCount;
                if (nCount > queueMaxCount)
                {
                    break;
                }
            }
        }
    }
}
