/// <summary>
/// One corps as listed (corps list, prepare list, match score board); m_iQueue is its place in
/// the whole list.
/// </summary>
public class BaseCorpsData
{
	public int m_iQueue;
	public long corps_id;
	public string corps_name;
	public long leader_id;
	public string leader_name;
	public int member_cnt;
	public int member_max;
	public int fighting;
	public int enter_level;
	public int logo_pannel;
	public int logo_icon;
	public int logo_color;
	public int level;
	public int score;
	public int rank;
	public bool perpare;
}
