/*
 * Wraps the timer chest network messages: each public send method builds one request and passes it
 * to NetManager.Send, and each private Toc_ handler takes one reply or push. View replies and the
 * box-added push are stored in TimerBoxDataMgr, whose setters raise the UI events that make panels
 * such as PanelWinBox redraw. Open replies turn the returned item list into ItemInfo entries and
 * show them in the reward popup.
 */
using UnityEngine;


public class TimerBoxProto
{

    //请求查看皇冠宝箱信息
    public static void send_view_crown_box_info()
    {
        tos_player_view_crown_box_info pb = new tos_player_view_crown_box_info();
        NetManager.Send(pb);
    }
    // 查看皇冠宝箱信息 应答
    private static void Toc_player_view_crown_box_info(toc_player_view_crown_box_info toc)
    {
        TimerBoxDefine.log(string.Format("Toc_player_view_crown_box_info: crown_count={0}", toc.crown_count));
        Singleton<TimerBoxDataMgr>.Instance.CrownBoxInfo = toc;
    }

    // 打开皇冠宝箱
    public static void send_player_open_crown_box()
    {
        tos_player_open_crown_box tos = new tos_player_open_crown_box();
        NetManager.Send(tos);
    }
    // 打开皇冠宝箱应答
    private static void Toc_player_open_crown_box(toc_player_open_crown_box toc)
    {
        // The popup is shown for every reply, with one ItemInfo per returned entry in the same
        // order; an empty list gives an empty array.
        TimerBoxDefine.log(toc.timer_box_item_list.Length + "");

        ItemInfo[] items = new ItemInfo[toc.timer_box_item_list.Length];
        for (int i = 0; i < toc.timer_box_item_list.Length; i++)
        {
            ItemInfo item_info = new ItemInfo();
            item_info.ID = toc.timer_box_item_list[i].item_id;
            item_info.cnt = toc.timer_box_item_list[i].item_count;
            items[i] = item_info;
        }
        PanelRewardItemTipsWithEffect.DoShow(items, false, LayerType.POP);
    }


    //请求查看胜利宝箱信息
    public static void send_view_win_box_info()
    {
        tos_player_view_win_box_info pb = new tos_player_view_win_box_info();
        NetManager.Send(pb);
    }
    // 查看胜利宝箱信息 应答
    private static void Toc_player_view_win_box_info(toc_player_view_win_box_info toc)
    {
        // Storing the reply raises UI_TIMER_BOX_WIN_BOX_INFO, which makes PanelWinBox redraw its
        // slots.
        TimerBoxDefine.log(toc.win_box_slots.Length + "");
        Singleton<TimerBoxDataMgr>.Instance.WinBoxInfo = toc;
    }

    // 打开胜利宝箱
    public static void send_player_open_win_box(int _win_box_slot_index, bool _is_use_vounch)
    {
        tos_player_open_win_box tos = new tos_player_open_win_box();
        tos.win_box_slot_index = _win_box_slot_index;
        tos.is_use_vounch = _is_use_vounch;
        NetManager.Send(tos);
    }
    // 打开胜利宝箱应答
    private static void Toc_player_open_win_box(toc_player_open_win_box toc)
    {
        TimerBoxDefine.log("is_open_success=" + toc.is_open_success);
        // Rewards are shown only when the server reports success; a failed open shows nothing
        // here.
        if (toc.is_open_success)
        {
            ItemInfo[] items = new ItemInfo[toc.timer_box_item_list.Length];
            for (int i = 0; i < toc.timer_box_item_list.Length; i++)
            {
                ItemInfo item_info = new ItemInfo();
                item_info.ID = toc.timer_box_item_list[i].item_id;
                item_info.cnt = toc.timer_box_item_list[i].item_count;
                items[i] = item_info;
            }
            PanelRewardItemTipsWithEffect.DoShow(items, false, LayerType.POP);
        }
    }

    // 胜利宝箱解锁
    public static void send_player_unlock_win_box(int _win_box_slot_index)
    {
        tos_player_unlock_win_box tos = new tos_player_unlock_win_box();
        tos.win_box_slot_index = _win_box_slot_index;
        NetManager.Send(tos);
    }
    // 胜利宝箱解锁应答
    private static void Toc_player_unlock_win_box(toc_player_unlock_win_box toc)
    {
        // Only the flag is logged; this handler does not touch the stored slot list.
        TimerBoxDefine.log(toc.is_unlock_success + "");
    }


    //推送计时宝箱数量增加
    private static void Toc_player_timer_box_ow(toc_player_timer_box_ow pro)
    {
        // Storing the push raises UI_TIMER_BOX_ADD_INFO for any listener.
        Singleton<TimerBoxDataMgr>.Instance.AddBoxInfo = pro;
    }

}
