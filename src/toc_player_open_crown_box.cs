/*
 * Decodes the reply to opening the crown box: a list of item id and count pairs with a 16-bit
 * count, then sid.
 */
using System.IO;
using UnityEngine;
/**
	返回请求开限时宝箱
*/
class toc_player_open_crown_box : toc_base
{
	public p_timer_box_item_data[] timer_box_item_list;

	public override string Typ { get { return "player"; } }
	public override string Key { get { return "open_crown_box"; } }
	public override string Name { get { return "toc_player_open_crown_box"; } }
	public override int Id { get { return 131299; } }
	public override void Load(BinaryReader br)
	{
		{
	// A count of 0 gives an empty array. Each entry is two 32-bit ints, so 4 entries take 2 + 32 =
	// 34 bytes before sid.
	int len = br.ReadUInt16();
	p_timer_box_item_data[] list = new p_timer_box_item_data[len];
	for (int i = 0; i < len; i++) {
				p_timer_box_item_data sub_data = new p_timer_box_item_data();
			sub_data.item_id = br.ReadInt32();
			sub_data.item_count = br.ReadInt32();
	list[i] = sub_data;
	}
	// The entry type p_timer_box_item_data is declared in the request file
	// tos_player_open_crown_box.cs.
	timer_box_item_list = list;
		}
		sid = br.ReadUInt32();
	}
}
