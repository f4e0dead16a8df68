/// <summary>
/// Kind of battle recording; its number is also sent as video_type and read back as a ReplayModeEnum.
/// </summary>
public enum BattleRecordEnum
{
    None = 0,
    NormalMatch = 1,
    HighLights = 2,
    PlayOfTheGame = 3,
}
