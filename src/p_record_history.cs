/// <summary>
/// Plain data holder; id is 64-bit and teams stays null until assigned.
/// </summary>
public class p_record_history
{
    public long id;
    public int win_camp;
    public int schedule;
    public string game_type;
    public int map;
    public int time;
    public int watch_times;
    public p_team_info[] teams;
}
