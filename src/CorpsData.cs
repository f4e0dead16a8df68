/// <summary>
/// The player's own corps, filled from p_corps_data_toc and the later update messages.
/// </summary>
public class CorpsData : BaseCorpsData
{
	public long legion_id;
	public string name;
	public string notice;
	public int create_time;
	public long creator_id;
	public string creator_name;
	public int max_member;
	public int tribute;
	public bool is_preparing;
	public int donate_coin;
	public int donate_diamond;
	public int next_diamond_id;
}
