/*
 * List entries for a battle-watching view. ItemBattleWatch renders one recorded battle from a
 * VideoInfo wrapper around p_video_history. ItemFriendWatch renders one friend, with a button that
 * asks the server to follow that friend's fight. Both fill their widgets in OnSetData, loading
 * head, frame, VIP and map or rank visuals from config and resources. ItemFriendWatch keeps the
 * last data in data_1 so its click handler can read the friend's player id.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Row for one recorded battle; all widgets are found under the unlock child.
/// </summary>
public class ItemBattleWatch : ItemRender
{
    private Image m_head_icon;
    private Image m_headFrame;
    private GameObject m_vip_icons;
    private Text m_vip_number;
    private Text m_playername;
    private Image m_map_icon;
    private Text m_mapname;
    private Text m_time;
    private Text m_watch_num;
    private GameObject m_fight;
    VideoInfo data_1;
    public override void Awake()
    {
        m_head_icon = m_tran.Find("unlock/headframe/head").GetComponent<Image>();
        m_headFrame = m_tran.Find("unlock/headframe/head/bound").GetComponent<Image>();
        m_vip_icons = m_tran.Find("unlock/headframe/head/vip").gameObject;
        m_vip_number = m_tran.Find("unlock/headframe/head/vip/Text").GetComponent<Text>();
        m_playername = m_tran.Find("unlock/namebk/name").GetComponent<Text>();
        m_mapname = m_tran.Find("unlock/map/txt_mapName").GetComponent<Text>();
        m_map_icon = m_tran.Find("unlock/map/map_icon").GetComponent<Image>();
        m_time = m_tran.Find("unlock/text/txt_time").GetComponent<Text>();
        m_watch_num = m_tran.Find("unlock/text/txt_number").GetComponent<Text>();
        m_fight = m_tran.Find("unlock/btn_playBack").gameObject;
    }
    /// <summary>
    /// Expects a VideoInfo; the player, map, time and viewer count are all read from its m_data.
    /// </summary>
    protected override void OnSetData(object data)
    {
        VideoInfo temp = data as VideoInfo;
        data_1 = temp;

        //头像，vip,昵称，
        ExtendFuncHelper.SetSprite(m_head_icon, ResourceManager.LoadRoleIcon(temp.m_data.player.icon, 0), "");
        // The frame object is hidden when head_frame_id is zero, although the frame sprite lookup
        // below still runs.
        ExtendFuncHelper.TrySetActive(m_headFrame.gameObject, temp.m_data.player.head_frame_id == 0 ? false : true);
        ConfigRoleIconBoxLine configRoleIcon = ConfigManager.GetConfig<ConfigRoleIconBox>().GetLine(temp.m_data.player.head_frame_id);
        ExtendFuncHelper.SetSprite(m_headFrame, ResourceManager.LoadSprite("Common2", configRoleIcon.Icon), "");
        // The VIP badge is hidden at level zero, but its number text is set either way.
        ExtendFuncHelper.TrySetActive(m_vip_icons, temp.m_data.player.vip_level == 0 ? false : true);
        m_vip_number.text = temp.m_data.player.vip_level.ToString();
        m_playername.text = temp.m_data.player.name;

        //地图,播放时间,播放次数
        ConfigMapListLine mapCfg = ConfigManager.GetConfig<ConfigMapList>().GetLine(temp.m_data.map.ToString());
        if (mapCfg != null)
        {
            m_mapname.text = mapCfg.MapName;
            ExtendFuncHelper.SetSprite(m_map_icon, ResourceManager.LoadSprite("MapIcon", mapCfg.Icon), "");
        }
        else
        {
            Logger.Error("ConfigMapList 找不到MapId=" + temp.m_data.map, null);
        }
        DateTime dt = TimeUtil.GetTime((uint)temp.m_data.time);
        // Only month and day are shown, two digits each.
        m_time.text = dt.ToString("MM-dd");
        m_watch_num.text = string.Format("Viewers: {0}", temp.m_data.watch_times);
        UGUIClickHandler.Get(m_fight).onPointerClick += onClickBtnHandler;
    }

    private void onClickBtnHandler(GameObject target, PointerEventData eventData)
    {
    }
}
/// <summary>
/// Wraps the protocol record so the grid can pass it as a plain object.
/// </summary>
public class VideoInfo
{
    public p_video_history m_data;
}
/// <summary>
/// Row for one friend, with a button to follow that friend's current fight.
/// </summary>
public class ItemFriendWatch : ItemRender
{
    private GameObject m_ItemFriend;
    private Image m_head_icon;
    private Image m_headFrame;
    private GameObject m_vip_icons;
    private Text m_vip_number;
    private Text m_level;
    private Text m_name;
    private Text m_info;
    private GameObject m_online;
    private RankLevel rankLevel;
    private Image rankTex;
    private GameObject m_watch;
    FriendInfo data_1;
    public override void Awake()
    {
        m_ItemFriend = m_tran.Find("bg").gameObject;
        m_head_icon = m_tran.Find("bg/headframe/head").GetComponent<Image>();
        m_headFrame = m_tran.Find("bg/headframe/head/bound").GetComponent<Image>();
        m_vip_icons = m_tran.Find("bg/headframe/head/vip").gameObject;
        m_vip_number = m_tran.Find("bg/headframe/head/vip/Text").GetComponent<Text>();
        m_level = m_tran.Find("bg/level/Text").GetComponent<Text>();
        m_name = m_tran.Find("bg/namebk/name").GetComponent<Text>();
        m_info = m_tran.Find("bg/info/Text").GetComponent<Text>();
        m_online = m_tran.Find("bg/online_logo").gameObject;
        rankLevel = m_tran.Find("bg/rankLevel").gameObject.AddComponent<RankLevel>();
        rankTex = m_tran.Find("bg/rankLevel/Image").GetComponent<Image>();
        m_watch = m_tran.Find("btn_playBack").gameObject;
    }
    protected override void OnSetData(object data)
    {
        FriendInfo temp = data as FriendInfo;
        data_1 = temp;
        ExtendFuncHelper.SetSprite(m_head_icon, ResourceManager.LoadRoleIcon(temp.m_data.icon, 0), "");
        ExtendFuncHelper.TrySetActive(m_headFrame.gameObject, temp.m_data.head_frame_id == 0 ? false : true);
        ConfigRoleIconBoxLine configRoleIcon = ConfigManager.GetConfig<ConfigRoleIconBox>().GetLine(temp.m_data.head_frame_id);
        ExtendFuncHelper.SetSprite(m_headFrame, ResourceManager.LoadSprite("Common2", configRoleIcon.Icon), "");
        ExtendFuncHelper.TrySetActive(m_vip_icons, temp.m_data.vip_level == 0 ? false : true);
        m_vip_number.text = temp.m_data.vip_level.ToString();
        // The newline puts the level number under the Lv. label.
        m_level.text = string.Format("Lv.\n{0}", temp.m_data.level);
        m_name.text = Game.PlayerProxy.GetDisplayName(temp.m_data.name, temp.m_data.player_id);
        // The last-login text is a default that TryOnlineState overwrites for online states.
        m_info.text = TimeUtil.LastLoginString(temp.m_data.logout_time);
        rankLevel.Show(temp.m_data.honor, false);
        rankTex.SetNativeSize();
        TryOnlineState(temp.m_data);
        // Removed and re-added on every SetData, so a reused entry keeps a single subscription.
        UGUIClickHandler.Get(m_watch).onPointerClick -= onClickBtnHandler;
        UGUIClickHandler.Get(m_watch).onPointerClick += onClickBtnHandler;
    }

    private void onClickBtnHandler(GameObject target, PointerEventData eventData)
    {
        // Without data set, a click sends nothing; otherwise a follow request for that friend's
        // player_id is sent.
        if (data_1 != null)
        {
            NetLayer.Send(new tos_player_follow_player_fight() { player_id = data_1.m_data.player_id });
        }

    }
    /// <summary>
    /// The in-room, in-ranked and plain online states all show Online, and a fight shows Fighting;
    /// each of these clears the gray. Offline grays the row and keeps the last-login text. Any
    /// other state changes neither the text nor the shader.
    /// </summary>
    private void TryOnlineState(p_friend_data td)
    {
        FRIEND_STATE status = FriendModel.GetState(td);
        if (status == FRIEND_STATE.INROOM)
        {
            m_info.text = "Online";
            Util.SetGoGrayShader(m_ItemFriend, false);
        }
        else if (status == FRIEND_STATE.INRANK)
        {
            m_info.text = "Online";
            Util.SetGoGrayShader(m_ItemFriend, false);
        }
        else if (status == FRIEND_STATE.INFIGHT)
        {
            m_info.text = "Fighting";
            Util.SetGoGrayShader(m_ItemFriend, false);
        }
        else if (status == FRIEND_STATE.ONLINE)
        {
            m_info.text = "Online";
            Util.SetGoGrayShader(m_ItemFriend, false);
        }
        else if (status == FRIEND_STATE.OFFLINE)
        {
            Util.SetGoGrayShader(m_ItemFriend, true);
        }
    }
}
