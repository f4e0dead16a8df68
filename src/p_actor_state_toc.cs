/// <summary>
/// Plain data holder; pos and buff_list stay null until a reader assigns them.
/// </summary>
public class p_actor_state_toc
{
    public int id;
    public int life;
    public float[] pos;
    public int state;
    public int camp;
    public int god_end;
    public int immune;
    public int hero_type;
    public int fight_level;
    public p_actor_buff_toc[] buff_list;
}
