/// <summary>
/// Plain data holder; corps_id and leader_id are 64-bit, the counts 32-bit.
/// </summary>
public class p_corps_info_toc
{
    public long corps_id;
    public string corps_name;
    public long leader_id;
    public string leader_name;
    public int member_cnt;
    public int level;
    public int max_member;
    public int fighting;
    public int enter_level;
    public int logo_pannel;
    public int logo_icon;
    public int logo_color;
    public int score;
    public int rank;
}
