/*
 * Decodes crown box info: an activity-open flag, a 64-bit next open time, current and maximum
 * crown counts as 32-bit ints, then sid.
 */
using System.IO;
using UnityEngine;
/**
	返回请求显示皇冠宝箱信息
*/
public class toc_player_view_crown_box_info : toc_base
{
	public bool is_activity_open;
	public long next_open_time;
	public int crown_count;
	public int max_crown_count;

	public override string Typ { get { return "player"; } }
	public override string Key { get { return "view_crown_box_info"; } }
	public override string Name { get { return "toc_player_view_crown_box_info"; } }
	public override int Id { get { return 131298; } }
	public override void Load(BinaryReader br)
	{
		is_activity_open = br.ReadBoolean();
		// next_open_time is read as a signed 64-bit value taking eight bytes, so the crown counts
		// start nine bytes into the body.
		next_open_time = br.ReadInt64();
		crown_count = br.ReadInt32();
		max_crown_count = br.ReadInt32();
		sid = br.ReadUInt32();
	}
}
