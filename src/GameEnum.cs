/// <summary>
/// Enums shared across the game: role and game states, guide step and completion kinds, hook
/// points, input events, invite sources, item display kinds, master relations and chat channels.
/// Both state enums use None = -1, so 0 is a real state (Lock or Init) and is also each one's
/// default value.
/// </summary>
public enum GameRoleState
{
    None = -1,
    Lock = 0,
    Alive = 1,
    Die = 2,
    Rescue = 3,
}

public enum GameState
{
    None = -1,
    Init = 0,
    Ready = 1,
    Begin = 2,
    Play = 3,
    Done = 4,
    Over = 5,
}

public enum GuideCompleteType
{
    Normal = 0,
    MouseClick = 1,
    MaskMouseClick = 2,
    MouseDown = 3,
    MaskMouseDown = 4,
}

public enum GuideType
{
    Panel = 0,
    PanelTrain = 1,
    Image = 2,
    UIEffect = 3,
    Arrow = 4,
    Tip = 5,
    TipPanel = 6,
    CreateObject = 7,
    Trigger = 8,
    AimTarget = 9,
    AimTargetMulti = 10,
    Kill = 11,
    EnterBattle = 12,
    ExitBattle = 13,
    Wait = 14,
    Audio = 15,
    End = 16,
    GotoChapter = 17,
    Click = 18,
    Check = 19,
    DealServer = 20,
    Setting = 21,
    AddBuff = 22,
    EnterTrain = 23,
    Heal = 24,
    OpenPanel = 25,
    PopPvp = 26,
}

public enum HookType
{
    Net_TcpRecv = 0,
    Net_TcpSend = 1,
    UI_Click_Before = 2,
    UI_Click_After = 3,
    UI_Open = 4,
    UI_Goto_Before = 5,
    UI_Goto_After = 6,
    Guide_Start = 7,
    Guide_DoNext = 8,
    /// <summary>
    /// Not a hook: its value 9 equals the number of hook kinds above it, 0 through 8.
    /// </summary>
    _Count = 9,
}

public enum InputEvent
{
	KeyUp,
	KeyDown,
	KeyPress,
}

public enum InviteType
{
	None,
	Friend,
	Recent,
	Newer,
	NearBy,
	TeamApply,
}

public enum ItemType
{
	Normal,
	NormalWithoutScaleIcon,
	SpecialPanelChip,
}

public enum MasterType
{
    MASTER=1,
    /// <summary>
    /// Follows MASTER=1, so APPRENTICE is 2 and MATE is 3; no member is 0.
    /// </summary>
    APPRENTICE,
    MATE,
}

public enum MessageType
{
    World,
    Team,
    Fight,
    /// <summary>
    /// None is 3, between channels; the default value of a MessageType is World, not None.
    /// </summary>
    None,
    SmallTeam,    //小队聊天
    Room,
    /// <summary>
    /// 密聊，新版聊天
    /// </summary>
	Private = 999,
}
