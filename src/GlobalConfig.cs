/*
 * Holds game-wide settings: the first game-setting config row, the scene item config,
 * server-pushed switches in ServerValue and per-player client data in ClientValue. The two network
 * handlers copy incoming dictionaries into these objects by matching keys to public field names
 * through reflection, so a key takes effect only when a field with exactly that name exists.
 * Client values are converted to each field's type by _ParseObj. SaveClientValues sends chosen
 * fields back as a name-to-value dictionary. Init needs ConfigManager loaded and resets both value
 * objects to defaults.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using GameLogic;

public class GlobalConfig
{
    /// <summary>
    /// 系统设置数据
    /// </summary>
    public static ConfigGameSettingLine gameSetting;

    public static ConfigSceneItem configSceneItem;

    /// <summary>
    /// 服务器数据
    /// </summary>
    public class ServerValue
    {
        /// <summary>
        /// cm system
        /// </summary>
        public bool cm_open = false;

        /// <summary>
        /// Compared before and after each server update; any change triggers
        /// HookManager.OnTocFixCode.
        /// </summary>
        public string fix_code = "";

        /// <summary>
        /// 新区
        /// </summary>
        public bool new_server_open = false;

        /// <summary>
        /// 分享
        /// </summary>
        public bool share_open = true;
        public bool share_open_pc = true;
        public bool share_open_web = true;
        public bool share_open_ios = true;

        /// <summary>
        /// 兑换礼包
        /// </summary>
        public bool giftCode_open = true;
        
        /// <summary>
        /// 军团战
        /// </summary>
        public bool legionWar_open = false;
        public bool fb_main_open = false;//主线副本
        public bool fb_relation_open = false;//羁绊副本

        /// <summary>
        /// 开启检测需要关游戏的作弊软件
        /// </summary>
        public bool cheatAppRelogin = true;

        /// <summary>
        /// 客服
        /// </summary>
        public bool customer_service_open = false;

        public bool weixinShare_open = true;

        public bool fiveStarComment_open = true; //五星评价

        public bool fiveStarComment_open_android = true; 

        public bool localNotification_open = true;

        public bool activity_open = true;

        public bool share_praise_open = true;

        public bool btnAccount_360_open = false;

        public bool btnAccount_huawei_open = false;

        public bool btnShowPopPage_huawei_open = false;

        /// <summary>
        /// C# Windows平台下的进程名验证，为空则不验证
        /// </summary>
        public string checkPCProcess = "ProcessName = KC";

        /// <summary>
        /// 检测 mppos.y
        /// 上下漂移挂的参数
        /// </summary>
        public bool checkMPPosY = true;

        /// <summary>
        /// 检测obstacleProtect碰撞体是否被修改了layer或者localScale或者isTrigger
        /// 穿墙挂的参数
        /// </summary>
        public bool checkOPColliderInfo = true;

        /// <summary>
        /// 检测玩家的开枪方向fireDir
        /// 自动瞄准挂
        /// </summary>
        public bool checkFireDir = true;

        /// <summary>
        /// 分享获取钻石
        /// </summary>
        public bool shareCash_open = true;

        public bool StreetMode_Open = true;

        public bool RankMode_Open = true;

        public bool btnVideo_open = true;

        public bool btniOSVideo_open = true;

        public bool btnQuiz_open = true;

        public bool btnWeiXin_open = true;

        public bool btnFirstPay_open = true;

        public bool btnTeam_open = true;

        public bool iosTimeScaleCheckOpen = true;
    }
    /// <summary>
    /// 客户端游戏设置数据
    /// </summary>
    public class ClientValue
    {
        public int today_online_time;
        public int last_online_stamp;

        /// <summary>
        /// Saved guide chapter; GuideStep.Complete advances it and sends it with SaveClientValue.
        /// </summary>
        public string guideChapterName = "";
        public bool isThisVersionEn = true;

        public int[] xxx_ary = new int[] { 1, 2, 3 };
        public CDict xxx_dic = new CDict();
        public bool isCommentEn;

        public bool newHandWordBoss_enter;
    }

    /// <summary>
    /// ResetConfig replaces both with fresh defaults, and each server client-value message replaces
    /// clientValue again.
    /// </summary>
    public static GlobalConfig.ServerValue serverValue;
    public static GlobalConfig.ClientValue clientValue;

    public static CDict[] serverlist = new CDict[] { };//cdict包含serverst[],serverid[],msg

    public static string defalutMsg = "";//优先推荐的区服消息
    public static int[] defalutId = new int[] { };//优先推荐的区服，推荐显示的id，按照从低到高排序

    public static string[] recentServerIdList = new string[] { };
    public static CDict addressMapping = new CDict();

    public static bool showRecoilDebugInfo;
    public static bool showSpreadDebugInfo;
    public static bool showHitDebugInfo;

    public static void Init()
    {
        // Only the first row of the game-setting config is used.
        gameSetting = ConfigManager.GetConfig<ConfigGameSetting>().m_dataArr[0];
        configSceneItem = ConfigManager.GetConfig<ConfigSceneItem>();
        ResetConfig();
        if (Global.Dic.ContainsKey("ServerBigVersion"))
        {
            SdkManager.appNSLog("Global.Dic[ServerBigVersion]:" + Convert.ToInt32(Global.Dic["ServerBigVersion"]));
        }
        if (Global.Dic.ContainsKey("LocalBigVersion"))
        {
            SdkManager.appNSLog("Global.Dic[LocalBigVersion]:" + Convert.ToInt32(Global.Dic["LocalBigVersion"]));
        }
        // The versions are compared only when both ServerBigVersion and LocalBigVersion exist.
        if (Global.Dic.ContainsKey("ServerBigVersion") && Global.Dic.ContainsKey("LocalBigVersion") && Convert.ToInt32(Global.Dic["ServerBigVersion"]) > Convert.ToInt32(Global.Dic["LocalBigVersion"]))
        {
            // When the server's big version is newer than the local one, the flag is cleared and
            // sent to the server.
            GlobalConfig.clientValue.isThisVersionEn = false;
            SaveClientValue("isThisVersionEn");
        }
    }

    public static void ResetConfig()
    {
        serverValue = new ServerValue();
        clientValue = new ClientValue();
    }

    /// <summary>
    /// Copies each pushed key onto the ServerValue field of the same name without conversion, so
    /// the value must already have the field's type; unknown keys are skipped. The fix-code hook
    /// runs once, after all fields are set, and only if fix_code changed.
    /// </summary>
    static void Toc_player_server_value(toc_player_server_value proto)
    {
        // 服务器值
        Type t1 = serverValue.GetType();
        string lastFixCode = serverValue.fix_code;
        foreach (string name in proto.dict.Keys)
        {
            FieldInfo field = t1.GetField(name);
            if (field != null)
                field.SetValue(serverValue, proto.dict[name]);
        }
        if (serverValue.fix_code != lastFixCode)
        {
            HookManager.OnTocFixCode();
        }
    }

    /// <summary>
    /// Converts a received value to type t. Arrays are converted element by element, dictionaries
    /// entry by entry, and any type with a static Parse(string) is parsed from its text. Other
    /// values pass through unchanged.
    /// </summary>
    static object _ParseObj(object value, Type t)
    {
        if (t.IsArray)
        {
            object[] ary = value as object[];
            // A value that is not an object array yields an empty array of the element type.
            int count = ary == null ? 0 : ary.Length;
            Type elemType = t.GetElementType();
            Array ary2 = Array.CreateInstance(elemType, count);
            for (int i = 0; i < count; i++)
            {
                // Each element goes through the same rules, so nested arrays convert too.
                ary2.SetValue(_ParseObj(ary[i], elemType), i);
            }
            return ary2;
        }
        if (t.IsSubclassOf(typeof(System.Collections.IDictionary)))
        {
            CDict dict = value as CDict;
            System.Collections.IDictionary dict2 = t.GetConstructor(new Type[] { }).Invoke(new object[] { }) as System.Collections.IDictionary;
            // Keys and values stay string and object unless t is generic with exactly two type
            // arguments.
            Type keyType = typeof(string);
            Type valueType = typeof(object);
            if (t.IsGenericType)
            {
                Type[] types = t.GetGenericArguments();
                if (types.Length == 2)
                {
                    keyType = types[0];
                    valueType = types[1];
                }
            }
            foreach (var kvp in dict)
            {
                dict2.Add(_ParseObj(kvp.Key, keyType), _ParseObj(kvp.Value, valueType));
            }
            return dict2;
        }
        {
            // Round-trips through text: a boxed 12 for an int field becomes "12" and then 12.
            // String has no Parse(string), so strings are returned as they are.
            MethodInfo m = t.GetMethod("Parse", new Type[] { typeof(string) });
            if (m != null)
            {
                return m.Invoke(null, new object[] { value.ToString() });
            }
        }
        return value;
    }

    /// <summary>
    /// Rebuilds clientValue from scratch, so any field missing from the message goes back to its
    /// default.
    /// </summary>
    static void Toc_player_client_value(toc_player_client_value proto)
    {
        // 客户端设置
        clientValue = new ClientValue();
        Type t1 = clientValue.GetType();
        foreach (string name in proto.dict.Keys)
        {
            FieldInfo field = t1.GetField(name);
            if (field != null)
                field.SetValue(clientValue, _ParseObj(proto.dict[name], field.FieldType));
        }

    }

    public static void SaveClientValue(string key)
    {
        SaveClientValues(new string[] { key });
    }
    /// <summary>
    /// Sends only the named fields with their current values, so callers assign a field before
    /// saving it. Names with no matching field are left out, and the message is sent even if none
    /// match.
    /// </summary>
    public static void SaveClientValues(string[] keys)
    {
        CDict dict = new CDict();
        Type t1 = clientValue.GetType();
        foreach (string key in keys)
        {
            var field = t1.GetField(key);
            if (field != null)
                dict[key] = field.GetValue(clientValue);
        }
        // 发送到服务器
        NetClient.Send(
            new tos_player_client_value_update { dict = dict }
            );
    }

}
