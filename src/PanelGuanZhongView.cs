/*
 * Shows the spectators of the current room as a grid of ItemRoomHead slots, and lets the local
 * player ask to switch to spectator. Init builds the grid and InitEvent hooks the close and join
 * buttons. OnShow refills the grid from RoomModel.RoomInfo.spectators each time the panel is
 * shown.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// 查看组队模式观众
/// </summary>
public class PanelGuanZhongView : BasePanel
{
    private Image closeBtn;

    private DataGrid grid;
    private Transform render;

    private Text Title;

    public PanelGuanZhongView()
    {
        SetPanelPrefabPath("UI/Room/PanelGuanZhongView");
        AddPreLoadRes("UI/Room/PanelGuanZhongView", EResType.UI);
    }

    public override void Init()
    {
        closeBtn = m_tran.Find("closeBtn").GetComponent<Image>();

        // DataGrid is added at runtime to list/content, and the render child under it is the item
        // object the grid is given.
        grid = m_tran.Find("list/content").gameObject.AddComponent<DataGrid>();
        grid.SetItemRender(m_tran.Find("list/content/render").gameObject, typeof(ItemRoomHead));

        Title = m_tran.Find("Title").GetComponent<Text>();
    }

    public override void InitEvent()
    {
        closeBtn.GetComponent<EventTrigger>().AddEventListener(EventTriggerType.PointerClick, closeBtnClick);
        m_tran.Find("startMatchBtn").GetComponent<EventTrigger>().AddEventListener(EventTriggerType.PointerClick, JoinClick);
    }

    private void JoinClick(GameObject target, PointerEventData eventData)
    {
        p_player_info info = RoomModel.Player();
        // Only sends the change when the player is not found among the room players. The log below
        // treats a found player as already a spectator. Identity 2 is the value sent for that.
        if (info == null)
        {
            NetClient.Send(new tos_room_change_identity { identity = 2 });
        }
        else
        {
            Logger.Log("本来就是观众");
        }
    }

    private void closeBtnClick(GameObject target, PointerEventData eventData)
    {
        this.HidePanel();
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
        grid.Data = RoomModel.RoomInfo.spectators;
        // The cap shown is a fixed 50. For example, three spectators display as Observer Seat
        // (3/50).
        Title.text = "Observer Seat" + " (" + RoomModel.RoomInfo.spectators.Length + "/" + 50 + ")";
    }

    public override void Update()
    {
    }
}
