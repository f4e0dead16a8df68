/*
 * Renders one row of the team-room invite list from either a p_friend_data or a p_corps_member_toc
 * entry, and sends a room invite when its button is clicked. Awake caches the child widgets by
 * path and hooks the button, so it must run before OnSetData or btnonClick use them. OnSetData
 * sets the status text and the invite button's visibility through a chain of checks, where later
 * checks override earlier ones. btnonClick reads the same m_renderData, takes the player id from
 * it and throttles repeat invites to that id through a dictionary shared by every instance.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 组队邀请好友
/// </summary>
public class ItemPersonRoomInvite : ItemRender
{
    private Image head_img;//头像
    private Text status_txt; //状态
    private GameObject invite_btn;
    /// <summary>
    /// Static and shared by all rows, it maps a player id to the realtimeSinceStartup value of the
    /// last invite sent to that id. This class only adds or overwrites entries, so the throttle
    /// still holds when a row is given new data.
    /// </summary>
    private static Dictionary<long, float> m_invitedFriend = new Dictionary<long, float>();       
    private Text name_txt;//姓名
    private Text rank_txt;//军衔
    private Image rank_img;//军衔图标
    Image m_bingoUserBoundImg;
    public GameObject m_vip;
    public Text m_viplevel;

    public override void Awake()
    {
        head_img = m_tran.Find("head_img").GetComponent<Image>();
        status_txt = m_tran.Find("status_txt").GetComponent<Text>();
        invite_btn = m_tran.Find("invite_btn").gameObject;
        name_txt = m_tran.Find("name_txt").GetComponent<Text>();
        rank_txt = m_tran.Find("rank_txt").GetComponent<Text>();
        rank_img = m_tran.Find("rank_img").GetComponent<Image>();
        // Hooked once, so btnonClick reads whatever m_renderData holds at click time, not the data
        // present when Awake ran.
        invite_btn.GetComponent<EventTrigger>().AddEventListener(EventTriggerType.PointerClick, btnonClick);
        m_bingoUserBoundImg = m_tran.Find("head_img/bound").GetComponent<Image>();

        m_vip = m_tran.Find("head_img/vip").gameObject;
        m_viplevel = m_tran.Find("head_img/vip/Text").GetComponent<Text>();
    }

  
    private void btnonClick(GameObject go, PointerEventData eventData)
    {
        // This is a one-element array because the invite message carries a list of ids. If
        // m_renderData is neither supported type, the id keeps its default of 0.
        long[] id = new long[1];
        if (m_renderData is p_friend_data)
        {
            p_friend_data selectData = m_renderData as p_friend_data;
            id[0] = selectData.player_id;
        }
        else if (m_renderData is p_corps_member_toc)
        {
            p_corps_member_toc selectData = m_renderData as p_corps_member_toc;
            id[0] = selectData.id;
        }

        //限制5秒往同一个id发送邀请
        if (m_invitedFriend.ContainsKey(id[0]))
        {
            // realtimeSinceStartup keeps counting regardless of Time.timeScale. For example, after
            // an invite at 100.0s, clicks up to and including 105.0s are refused, while a click at
            // 105.1s sends and restamps.
            if((Time.realtimeSinceStartup - m_invitedFriend[id[0]])<=5f)
            {
            UIManager.ShowTipPanel("You have already invited the player");

                return;
            }
            // The send happens before the restamp, so the 5-second window always counts from the
            // latest invite that actually went out.
            NetClient.Send(new tos_room_invite { player_id_list = id });
            m_invitedFriend[id[0]] = Time.realtimeSinceStartup;
        }
        else
        {
            NetClient.Send(new tos_room_invite { player_id_list = id });
            m_invitedFriend.Add(id[0], Time.realtimeSinceStartup);
        }
    }

    protected override void OnSetData(object data)
    {
        // The two branches do the same work and differ only in the field holding the id: player_id
        // here and id for corps members. Any other data type leaves the row unchanged.
        if (data is p_friend_data)
        {
            p_friend_data info = data as p_friend_data;
            name_txt.text = info.name;
            ConfigScoreTitle config = ConfigManager.GetConfig<ConfigScoreTitle>();
            TDScoreTitle title = config.GetTitleByScore(info.honor);
            rank_txt.text = title.Name;
            ExtendFuncHelper.SetSprite(rank_img, ResourceManager.LoadSprite("Common2",title.IconKey));
            // Starts as online with the button shown. Each check below may override this, so their
            // order decides the final state.
            status_txt.text = "<Color=#00FF00>Online</Color>";
            ExtendFuncHelper.TrySetActive(invite_btn, true);
            if (RoomModel.FindPlayer(info.player_id) != null)
            {
                status_txt.text = "Joined";
                ExtendFuncHelper.TrySetActive(invite_btn, false);
            }

            Logger.Log(info.name + "__" + info.handle);

            // A nonzero handle counts as online. Traced: online, in the room and not fighting ends
            // as Joined with no button; online and fighting ends as Fighting; offline ends with
            // the last-login text, grayed, with no button.
            if (info.handle != 0)
            {
                // Gray is turned off for online entries and on for offline ones on every call, so
                // the look follows the current data.
                Util.SetGoGrayShader(this.gameObject, false);
                if (TeamModel.GetCurrentTeam() != null)
                {
                    // With exactly five players in the current team the button is hidden, and the
                    // status text is left as it is.
                    if (TeamModel.GetCurrentTeam().players.Length == 5)
                        ExtendFuncHelper.TrySetActive(invite_btn, false);
                }
                if (info.fight == true)
                {
                    status_txt.text = "Fighting";
                    ExtendFuncHelper.TrySetActive(invite_btn, false);
                }
            } 
            else
            {
                status_txt.text = TimeUtil.LastLoginString(info.logout_time);
                Util.SetGoGrayShader(this.gameObject, true);
                ExtendFuncHelper.TrySetActive(invite_btn, false);
            }
            ExtendFuncHelper.SetSprite(head_img, ResourceManager.LoadRoleIcon(info.icon));

            // The head frame shows only for a nonzero head_frame_id, yet its sprite is still
            // looked up by that id either way. Likewise, the VIP badge below shows only for a
            // nonzero level, while its text is always written.
            ExtendFuncHelper.TrySetActive(m_bingoUserBoundImg.gameObject, info.head_frame_id != 0);
            ConfigRoleIconBox gamerHeadFrameConfig = ConfigManager.GetConfig<ConfigRoleIconBox>();
            ConfigRoleIconBoxLine line = gamerHeadFrameConfig.GetLine(info.head_frame_id);
            ExtendFuncHelper.SetSprite(m_bingoUserBoundImg,ResourceManager.LoadSprite("Common2", line.Icon));

            ExtendFuncHelper.TrySetActive(m_vip, !(info.vip_level == 0));
            m_viplevel.text = info.vip_level.ToString();
        }
        else if (data is p_corps_member_toc)
        {
            p_corps_member_toc info = data as p_corps_member_toc;
            name_txt.text = info.name;
            ConfigScoreTitle config = ConfigManager.GetConfig<ConfigScoreTitle>();
            TDScoreTitle title = config.GetTitleByScore(info.honor);
            rank_txt.text = title.Name;
            ExtendFuncHelper.SetSprite(rank_img, ResourceManager.LoadSprite("Common2", title.IconKey));
            status_txt.text = "<Color=#00FF00>Online</Color>";
            ExtendFuncHelper.TrySetActive(invite_btn, true);
            if (RoomModel.FindPlayer(info.id) != null)
            {
                status_txt.text = "Joined";
                ExtendFuncHelper.TrySetActive(invite_btn, false);
            }

            if (info.handle != 0)
            {
                Util.SetGoGrayShader(this.gameObject, false);
                if (TeamModel.GetCurrentTeam() != null)
                {
                    if (TeamModel.GetCurrentTeam().players.Length == 5)
                        ExtendFuncHelper.TrySetActive(invite_btn, false);
                }
                if (info.fight == true)
                {
                    status_txt.text = "Fighting";
                    ExtendFuncHelper.TrySetActive(invite_btn, false);
                }
            }
            else
            {
                status_txt.text = TimeUtil.LastLoginString(info.logout_time);
                Util.SetGoGrayShader(this.gameObject, true);
                ExtendFuncHelper.TrySetActive(invite_btn, false);
            }
            ExtendFuncHelper.SetSprite(head_img, ResourceManager.LoadRoleIcon(info.icon));

            ExtendFuncHelper.TrySetActive(m_bingoUserBoundImg.gameObject, info.head_frame_id != 0);
            ConfigRoleIconBox gamerHeadFrameConfig = ConfigManager.GetConfig<ConfigRoleIconBox>();
            ConfigRoleIconBoxLine line = gamerHeadFrameConfig.GetLine(info.head_frame_id);
            ExtendFuncHelper.SetSprite(m_bingoUserBoundImg, ResourceManager.LoadSprite("Common2", line.Icon));

            ExtendFuncHelper.TrySetActive(m_vip, !(info.vip_level == 0));
            m_viplevel.text = info.vip_level.ToString();
        }
    }
}
