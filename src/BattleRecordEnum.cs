/// <summary>
/// Kind of battle recording; its number is also sent as video_type and read back as a ReplayModeEnum.
/// </summary>
public enum BattleRecordEnum
{
    None = 0,
    HighLights = 2,
    PlayOfTheGame = 3,
    // the play of the game recorded in a normal match: the writer and player are chosen under this name
    NormalMatch = PlayOfTheGame,
}
