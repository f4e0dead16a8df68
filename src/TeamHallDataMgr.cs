/// <summary>
/// Holds the latest crown box, win box and added box protos for the timer box UI. Each setter
/// stores the new value and dispatches its own UI_TIMER_BOX event so listeners can refresh. The
/// crown and win setters first move the old value into a "previous" field, and the crown one
/// exposes it through PreCrownBoxInfo. Assigning PreCrownBoxInfo directly does not dispatch an
/// event.
/// </summary>
public class TeamHallDataMgr : Singleton<TeamHallDataMgr>
{
    private toc_player_view_crown_box_info _preCrownBoxInfo;

    public toc_player_view_crown_box_info PreCrownBoxInfo
    {
        get { return _preCrownBoxInfo; }
        set { _preCrownBoxInfo = value; }
    }

    private toc_player_view_crown_box_info _crownBoxInfo;

    public toc_player_view_crown_box_info CrownBoxInfo
    {
        get { return _crownBoxInfo; }
        set {
            _preCrownBoxInfo = _crownBoxInfo;
            _crownBoxInfo = value;
            GameDispatcher.Dispatch("UI_TIMER_BOX_CROWN_BOX_INFO");
        }
    }

    private toc_player_timer_box_ow _addBoxInfo;

    public toc_player_timer_box_ow AddBoxInfo
    {
        get { return _addBoxInfo; }
        set {
            _addBoxInfo = value;
            GameDispatcher.Dispatch("UI_TIMER_BOX_ADD_INFO");
        }
    }

    private toc_player_view_win_box_info _preWinBoxInfo;

    private toc_player_view_win_box_info _winBoxInfo;

    public toc_player_view_win_box_info WinBoxInfo
    {
        get { return _winBoxInfo; }
        set {
            _preWinBoxInfo = _winBoxInfo;
            _winBoxInfo = value;
          GameDispatcher.Dispatch("UI_TIMER_BOX_WIN_BOX_INFO");
        }
    }
}
