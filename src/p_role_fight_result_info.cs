/// <summary>
/// One player's battle totals, as the MVP and ace ranking sorts them.
/// </summary>
public class p_role_fight_result_info
{
    public int role_id;
    public int total_score;
    public int kill_count;
    public int death_count;
}
