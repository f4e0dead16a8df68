/*
 * Lists a player's close friends with relation, nickname and affection score. OnShow takes the
 * player from the first parameter or uses the main player. The main player's list comes from
 * FriendModel at once, while for another player a request is sent and
 * Toc_player_get_ideal_friend_info fills the grid when the reply arrives. The nested render
 * accepts both item types, FriendModel.CloseFriendData for local data and
 * ideal_friend_personal_info for server data, and draws them the same way.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using logic;

/// <summary>
/// 密友信息面板
/// </summary>
public class PanelCloseFriendInfo : BasePanel
{
    private DataGrid m_closeFriendGrid;
    public PanelCloseFriendInfo()
    {
        SetPanelPrefabPath("CloseFriend");
    }

    public override void Init()
    {
        // The item template's GameObject is handed to the grid, which uses ItemCloseFriendInfo for
        // each row.
        m_closeFriendGrid = m_tran.Find("closefriendGrid/content").gameObject.AddComponent<DataGrid>();
        m_closeFriendGrid.SetItemRender(m_tran.Find("closefriendGrid/content/ItemCloseFriendInfo").gameObject, typeof(ItemCloseFriendInfo));
    }

    public override void InitEvent()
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
    }

    public override void OnShow()
    {
        long playerId = 0;

        if (HasParams(1))
        {
            // Expected to be the career data of the viewed player; only player_id is read.
            playerId = (m_params[0] as toc_player_view_career_data).player_id;
        }
        else
        {
            playerId = MainPlayer.playerId;
        }

        // Own data is already held locally, so only another player's list needs a server round
        // trip.
        if (playerId == MainPlayer.playerId)
        {
            //获取本地的密友数据
            m_closeFriendGrid.Data = FriendModel.GetCloseFriendInfoList().ToArray();
        }
        else
        {
            //向服务器请求密友数据
            NetLayer.Send(new tos_player_get_ideal_friend_info(){player_id = playerId});
        }
    }

    private void Toc_player_get_ideal_friend_info(toc_player_get_ideal_friend_info data)
    {
        // Replaces the whole grid contents with the server list; each row is an
        // ideal_friend_personal_info.
        m_closeFriendGrid.Data = data.lists;
    }

    public override void Update()
    {
    }

    #region dataRender
    /// <summary>
    /// One close-friend row; every path looked up in Awake must exist under the row template.
    /// </summary>
    class ItemCloseFriendInfo : ItemRender
    {
        Image icon;    //icon
        Text name;     //玩家名字
        Text relationName;  //关系名字
        Image relationIcon; //关系图标
        Text score;         //好感度
        Image bar;          //亲密度

        public override void Awake()
        {
            icon = m_tran.Find("roleinfo/headicon").GetComponent<Image>();
            name = m_tran.Find("roleinfo/name").GetComponent<Text>();
            relationName = m_tran.Find("relationship").GetComponent<Text>();
            relationIcon = m_tran.Find("relationship/icon").GetComponent<Image>();
            score = m_tran.Find("score").GetComponent<Text>();
            bar = m_tran.Find("score/barbg/bar").GetComponent<Image>();
        }
        protected override void OnSetData(object data)
        {
            if (data is FriendModel.CloseFriendData)
            {
                FriendModel.CloseFriendData msgData = data as FriendModel.CloseFriendData;
                // Icon and name come from FriendModel's friend record for that player id, while
                // relation, value and nickname come from the close-friend data itself.
                var info = FriendModel.GetFriend(msgData.info.player_id); //其他玩家的信息

                icon.SetSprite(ResourceManager.LoadRoleIcon(info.icon));
                name.text = info.name;
                //改版，现在每个好感等级有固定值，是一个区间，ConfigCloseFriend表中每个等级显示值对应界面显示的大值，对应等级区间的值取配置中小值
                //这样使用当前等级求区间小值为（当前等级-1）的区间显示大值
                var beginConfig = ConfigManager.GetConfig<ConfigCloseFriend>().GetCurrentLine(msgData.info.relation_id, msgData.info.value);  //区间小值
                // GetCurrentLine gives the current relation level, which supplies the icon, colour
                // and name. GetNextLine gives the next level, whose value is the target shown
                // after the slash.
                var endConfig = ConfigManager.GetConfig<ConfigCloseFriend>().GetNextLine(msgData.info.relation_id, msgData.info.value); //区间大值
                // With a next level, the bar shows the share of its value; for example, value 150
                // with a next value of 300 shows "150/300" and fills half. At the top level there
                // is no next line, and FriendModel.MAX_IDEAL_VALUE is the target.
                if (endConfig != null)
                {
                    score.text = string.Format("{0}/{1}", msgData.info.value, endConfig.value);
                    bar.fillAmount = msgData.info.value / (float)endConfig.value;
                }
                else
                {
                    score.text = string.Format("{0}/{1}", msgData.info.value, FriendModel.MAX_IDEAL_VALUE);
                    bar.fillAmount = msgData.info.value / (float)FriendModel.MAX_IDEAL_VALUE;
                }
                
                relationIcon.SetSprite(ResourceManager.LoadSprite("Icon", beginConfig.Icon));
                // Relation name in the configured rich-text colour, followed by a dash and the
                // nickname.
                relationName.text = string.Format("<color={0}>{1}</color>-{2}", beginConfig.textcolor, beginConfig.DisplayName, msgData.info.nick_name);
            }
            else if (data is ideal_friend_personal_info)
            {
                // Server rows carry icon and name themselves, so no FriendModel lookup is needed;
                // the rest matches the branch above, with other_name as the nickname.
                ideal_friend_personal_info info = data as ideal_friend_personal_info;
                icon.SetSprite(ResourceManager.LoadRoleIcon(info.icon));
                name.text = info.name;
                //改版，现在每个好感等级有固定值，是一个区间，表中每个等级显示值对应界面显示的大值，对应等级区间的值取配置中小值
                //这样使用当前等级求区间小值为（当前等级-1）的区间显示大值
                var beginConfig = ConfigManager.GetConfig<ConfigCloseFriend>().GetCurrentLine(info.relation_id, info.value);  //区间小值
                var endConfig = ConfigManager.GetConfig<ConfigCloseFriend>().GetNextLine(info.relation_id, info.value); //区间大值
                if (endConfig != null)
                {
                    score.text = string.Format("{0}/{1}", info.value, endConfig.value);
                    bar.fillAmount = info.value / (float)endConfig.value;
                }
                else
                {
                    score.text = string.Format("{0}/{1}", info.value, FriendModel.MAX_IDEAL_VALUE);
                    bar.fillAmount = info.value / (float)FriendModel.MAX_IDEAL_VALUE;
                }

                relationIcon.SetSprite(ResourceManager.LoadSprite("Icon", beginConfig.Icon));
                relationName.text = string.Format("<color={0}>{1}</color>-{2}", beginConfig.textcolor, beginConfig.DisplayName, info.other_name);
            }
        }
    }
    #endregion
}
