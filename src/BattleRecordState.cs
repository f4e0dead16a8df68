/// <summary>
/// Whether BattleRecordManager is recording, playing or idle.
/// </summary>
public enum BattleRecordState
{
    None,
    Recording,
    Playing,
}
