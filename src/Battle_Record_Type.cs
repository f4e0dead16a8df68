/// <summary>
/// What the scoreboard (PanelBattleRecord.SwitchRecord) lists: the fighting players or the spectators.
/// </summary>
public static class Battle_Record_Type
{
    public const int battle = 0;
    public const int spectator = 1;
}
