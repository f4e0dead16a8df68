/// <summary>
/// Corps record of toc_corps_data and toc_corps_create_corps, fields in their wire order (the
/// order their Load reads).
/// </summary>
public class p_corps_data_toc
{
    public long corps_id;
    public int level;
    public int tribute;
    public string name;
    public string notice;
    public int create_time;
    public long creator_id;
    public string creator_name;
    public long leader_id;
    public string leader_name;
    public p_corps_member_toc[] member_list;
    public p_corps_apply_toc[] apply_list;
    public int max_member;
    public int fighting;
    public int logo_pannel;
    public int logo_icon;
    public int logo_color;
    public int enter_level;
    public p_corps_log_toc[] log_list;
    public int score;
    public bool is_preparing;
    public int rank;
    public int total_member_count;
    public int total_apply_count;
}
