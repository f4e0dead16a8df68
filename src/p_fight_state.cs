/// <summary>
/// Match-phase snapshot fields, filled in order by toc_fight_state.Load from the stream.
/// </summary>
class p_fight_state
{
    public int state;
    public int round;
    public int last_win;
    public int final_win;
    public int attack_camp;
    public int max_target_id;
    public float max_occupy_rate;
    public float state_time;
}
