/// <summary>
/// Plain data record holding a corps's name, icon, id, flag and color.
/// </summary>
public class corpsRoomData
{
	public string corpsname;
	public int corpsicon;
	public long corpsid;
	public int corpsflag;
	public int corpscolor;
}
