/// <summary>
/// Flags of ConfigRanklistLine.Special: which players see the board (new, normal) and the current
/// team board, which the rank list panel does not show.
/// </summary>
public enum RankSpecial
{
    RankSpecial_New = 1,
    RankSpecial_Normal = 1 << 1,
    RankSpecial_CurTeam = 1 << 2,
}
