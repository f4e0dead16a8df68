/*
 * Holds the latest crown box, win box and box-added messages from the server and announces each
 * change. Assigning CrownBoxInfo or WinBoxInfo first moves the current value into its
 * previous-value field, then stores the new one and dispatches its UI event. Listeners therefore
 * read the new value while the prior one is kept. AddBoxInfo dispatches without keeping a previous
 * value.
 */
using UnityEngine;

public class TimerBoxDataMgr : Singleton<TimerBoxDataMgr>
{
    toc_player_view_crown_box_info m_preCrownBoxInfo;   // 之前的皇冠宝箱信息
    public toc_player_view_crown_box_info PreCrownBoxInfo
    {
        get
        {
            return m_preCrownBoxInfo;
        }
        // Plain setter that raises no event; the CrownBoxInfo setter also writes this field.
        set
        {
            m_preCrownBoxInfo = value;
        }
    }

    toc_player_view_crown_box_info m_crownBoxInfo;   // 皇冠宝箱信息
    public toc_player_view_crown_box_info CrownBoxInfo
    {
        get
        {
            return m_crownBoxInfo;
        }
        set
        {
            m_preCrownBoxInfo = m_crownBoxInfo;
            m_crownBoxInfo = value;
            GameDispatcher.Dispatch(EventEnum.UI_TIMER_BOX_CROWN_BOX_INFO);
        }
    }

    toc_player_timer_box_ow m_addBoxInfo;   // 增加宝箱推送信息
    public toc_player_timer_box_ow AddBoxInfo
    {
        get
        {
            return m_addBoxInfo;
        }
        set
        {
            m_addBoxInfo = value;
            GameDispatcher.Dispatch(EventEnum.UI_TIMER_BOX_ADD_INFO);
        }
    }

    toc_player_view_win_box_info m_preWinCrownBoxInfo;   // 之前的胜利宝箱信息

    toc_player_view_win_box_info m_winBoxInfo;   // 胜利宝箱信息
    public toc_player_view_win_box_info WinBoxInfo
    {
        get
        {
            return m_winBoxInfo;
        }
        set
        {
            m_preWinCrownBoxInfo = m_winBoxInfo;
            m_winBoxInfo = value;
            GameDispatcher.Dispatch(EventEnum.UI_TIMER_BOX_WIN_BOX_INFO);
        }
    }

}
