/*
 * Draws the member head slots of the team panel, plus a row that shows a room mode name.
 * ItemRoomHead treats null data as an empty slot and a p_player_info as a member. It uses
 * RoomModel.RoomInfo.leader to decide the captain tag and who may kick. Clicking the kick button
 * sends a kick request for the player held in m_renderData. RoomModelData is the plain record that
 * ItemRoomModelRender reads, and that row shows only its name.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 组队面板上成员头像
/// </summary>
public class ItemRoomHead : ItemRender {

    private GameObject no_img;//空位显示加号
    private GameObject kick_btn;
    private Text name_txt;
    private Image head_img;
    private GameObject captain_img;//队长标签
    private Image m_bingoUserBoundImg;
    public GameObject m_vip;
    public Text m_viplevel;

    public override void Awake()
    {
        no_img = m_tran.Find("no_img").gameObject;
        kick_btn = m_tran.Find("kick_btn").gameObject;
        name_txt = m_tran.Find("name_txt").GetComponent<Text>();
        head_img = m_tran.Find("head_img").GetComponent<Image>();
        m_bingoUserBoundImg = m_tran.Find("head_img/bound").GetComponent<Image>();

        m_vip = m_tran.Find("head_img/vip").gameObject;
        m_viplevel = m_tran.Find("head_img/vip/Text").GetComponent<Text>();
        captain_img = m_tran.Find("captain_img").gameObject;
        kick_btn.GetComponent<EventTrigger>().AddEventListener(EventTriggerType.PointerClick, OnClick);
    }

    private void OnClick(GameObject go, PointerEventData eventData)
    {
        // The kick button is only shown on filled slots, so m_renderData is a p_player_info when
        // this runs.
        p_player_info item=m_renderData as p_player_info;
        NetClient.Send(new tos_room_kick { player_id = item.player_id });
    }

    protected override void OnSetData(object data)
    {
        // Null means an empty slot: the plus icon shows, the name is blanked, and the head, kick
        // button and captain tag are hidden.
        if (data == null)
        {
            ExtendFuncHelper.TrySetActive(no_img, true);
            ExtendFuncHelper.TrySetActive(kick_btn, false);
            name_txt.text = "";
            ExtendFuncHelper.TrySetActive(head_img.gameObject, false);
            ExtendFuncHelper.TrySetActive(captain_img, false);
        }
        else
        {
            ExtendFuncHelper.TrySetActive(no_img, false);
            ExtendFuncHelper.TrySetActive(head_img.gameObject, true);
            var info = data as p_player_info;
            ExtendFuncHelper.SetSprite(head_img, ResourceManager.LoadRoleIcon(info.icon));
            name_txt.text = info.name;
            ExtendFuncHelper.TrySetActive(captain_img, info.player_id == RoomModel.RoomInfo.leader);
            // The kick button shows only when the local player is the leader and this slot holds
            // someone else. For example, the leader sees it on every other member but never on
            // their own slot.
            ExtendFuncHelper.TrySetActive(kick_btn, RoomModel.RoomInfo.leader == PlayerSystem.roleId && info.player_id != RoomModel.RoomInfo.leader);

            // The frame shows only for a nonzero head_frame_id, but its sprite is looked up by
            // that id in either case.
            ExtendFuncHelper.TrySetActive(m_bingoUserBoundImg.gameObject, info.head_frame_id != 0);

            ConfigRoleIconBox gamerHeadFrameConfig = ConfigManager.GetConfig<ConfigRoleIconBox>();
            ConfigRoleIconBoxLine line = gamerHeadFrameConfig.GetLine(info.head_frame_id);

            ExtendFuncHelper.SetSprite(m_bingoUserBoundImg, ResourceManager.LoadSprite("Common2", line.Icon));

            ExtendFuncHelper.TrySetActive(m_vip,!(info.vip_level == 0));
            m_viplevel.text = info.vip_level.ToString();
        }
    }

}

public class RoomModelData
{
    public RoomModelType type;
    public string name;
    public string model;
}

public class ItemRoomModelRender : ItemRender
{
    public Text txt_name;

    public override void Awake()
    {
        txt_name = m_tran.Find("txt_name").GetComponent<Text>();
    }

    protected override void OnSetData(object data)
    {
        RoomModelData info = data as RoomModelData;
        txt_name.text = info.name;
    }
}
