/// <summary>
/// Kind of replay being shown; the numbers match BattleRecordEnum, as video_type carries either.
/// </summary>
public enum ReplayModeEnum
{
    None = 0,
    HighLights = 2,
    PlayOfTheGame = 3,
}
