/*
 * Decodes head frame data: a list of frame id and get time pairs with a 16-bit count, then the
 * equipped frame id, then sid.
 */
using System.IO;
using UnityEngine;
//-------------------自定义class-------------------
public class frame_head_data
{
    public int id;
    public int get_time;
}
//-------------------自定义class-------------------	
/**
	获取头像框数据
*/
class toc_player_frame_head_data : toc_base
{
	public frame_head_data[] head_frame_list;
	public int equip_head_frame_id;

	public override string Typ { get { return "player"; } }
	public override string Key { get { return "frame_head_data"; } }
	public override string Name { get { return "toc_player_frame_head_data"; } }
	public override int Id { get { return 131288; } }
	public override void Load(BinaryReader br)
	{
		{
	int len = br.ReadUInt16();
	frame_head_data[] list = new frame_head_data[len];
	for (int i = 0; i < len; i++) {
				frame_head_data sub_data = new frame_head_data();
			// Each entry is two 32-bit ints, so with 3 entries the list takes 2 + 3 × 8 = 26
			// bytes.
			sub_data.id = br.ReadInt32();
			sub_data.get_time = br.ReadInt32();
	list[i] = sub_data;
	}
	this.head_frame_list = list;
		}
		// The equipped frame id comes after the whole list, so it can be read only after every
		// list entry has been consumed.
		equip_head_frame_id = br.ReadInt32();
		sid = br.ReadUInt32();
	}
}
