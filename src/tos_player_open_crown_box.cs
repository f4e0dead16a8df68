/*
 * Encodes a crown box open request that carries only sid. It also declares p_timer_box_item_data,
 * a pair of item id and item count.
 */
using System.IO;
using UnityEngine;

//-------------------自定义class-------------------
public class p_timer_box_item_data
{
	public int item_id;
	public int item_count;
}
//-------------------自定义class-------------------	
/**
	开限时宝箱
*/
class tos_player_open_crown_box : tos_base
{

	public override string Typ { get { return "player"; } }
	public override string Key { get { return "open_crown_box"; } }
	public override string Name { get { return "tos_player_open_crown_box"; } }
	public override int Id { get { return 131299; } }
	public override void Save(BinaryWriter bw)
	{
		// Only sid is written; the item entries declared above are decoded from the reply, not
		// sent.
		bw.Write(sid);
	}
}
