/*
 * Encodes a head frame use request: the frame id, then op_type, then sid, all in this fixed order.
 */
using System.IO;
using UnityEngine;
/**
	请求使用头像框数据的接口
*/
class tos_player_equip_frame_head_data : tos_base
{
	public int id;
	public int op_type;

	public override string Typ { get { return "player"; } }
	public override string Key { get { return "equip_frame_head_data"; } }
	public override string Name { get { return "tos_player_equip_frame_head_data"; } }
	public override int Id { get { return 131289; } }
	public override void Save(BinaryWriter bw)
	{
		bw.Write(id);
		// op_type is written straight after id, so the receiver must read the two ints in the same
		// order.
		bw.Write(op_type);
		bw.Write(sid);
	}
}
