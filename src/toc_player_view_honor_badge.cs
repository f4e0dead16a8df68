/*
 * Decodes honor badge data: a list of reason and times pairs with a 16-bit count, then sid.
 */
using System.IO;
using UnityEngine;
/**
	荣誉勋章
*/
//-------------------自定义class-------------------
public class p_honor_badge_info
{
    public string reason;
    public int times;
}
//-------------------自定义class-------------------	
class toc_player_view_honor_badge : toc_base
{
	public p_honor_badge_info[] infos;

	public override string Typ { get { return "player"; } }
	public override string Key { get { return "view_honor_badge"; } }
	public override string Name { get { return "toc_player_view_honor_badge"; } }
	public override int Id { get { return 131275; } }
	public override void Load(BinaryReader br)
	{
		{
	// A count of 0 gives an empty array, and the count can never go past 65535.
	int len = br.ReadUInt16();
	p_honor_badge_info[] list = new p_honor_badge_info[len];
	for (int i = 0; i < len; i++) {
				p_honor_badge_info sub_data = new p_honor_badge_info();
			// reason goes through LoadString before times is read, so each entry's length depends
			// on its string.
			sub_data.reason = LoadString(br);
			sub_data.times = br.ReadInt32();
	list[i] = sub_data;
	}
	infos = list;
		}
		sid = br.ReadUInt32();
	}
}
