/*
 * Decodes a notice that heroes were automatically converted. It reads a list of item entries with
 * a 16-bit count, then a single item id, then sid.
 */
using System.IO;
using UnityEngine;

/**
	向玩家推送伙伴被自动转化

*/
class toc_player_hero_auto_convert : toc_base
{
	public p_item_info_toc[] item_list;
	public int item_id;

	public override string Typ { get { return "player"; } }
	public override string Key { get { return "hero_auto_convert"; } }
	public override string Name { get { return "toc_player_hero_auto_convert"; } }
	public override int Id { get { return 131281; } }
	public override void Load(BinaryReader br)
	{
		{
	// Each entry is three 32-bit ints (id, count, days), so it takes 12 bytes; 2 entries take 2 +
	// 24 = 26 bytes before item_id.
	int len = br.ReadUInt16();
	p_item_info_toc[] list = new p_item_info_toc[len];
	for (int i = 0; i < len; i++) {
				p_item_info_toc sub_data = new p_item_info_toc();
			sub_data.item_id = br.ReadInt32();
			sub_data.item_cnt = br.ReadInt32();
			sub_data.days = br.ReadInt32();
	list[i] = sub_data;
	}
	item_list = list;
		}
		// This item_id is separate from the per-entry ids and comes only after the whole list.
		item_id = br.ReadInt32();
		sid = br.ReadUInt32();
	}
}
