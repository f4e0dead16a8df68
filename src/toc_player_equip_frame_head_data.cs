/*
 * Decodes the reply to a head frame use request: an id and a 32-bit result code, then sid, under
 * the same id, 131289, as the request.
 */
using System.IO;
using UnityEngine;
/**
	返回请求使用头像框数据的接口
*/
class toc_player_equip_frame_head_data : toc_base
{
	public int id;
	public int result;

	public override string Typ { get { return "player"; } }
	public override string Key { get { return "equip_frame_head_data"; } }
	public override string Name { get { return "toc_player_equip_frame_head_data"; } }
	public override int Id { get { return 131289; } }
	public override void Load(BinaryReader br)
	{
		id = br.ReadInt32();
		result = br.ReadInt32();
		sid = br.ReadUInt32();
	}
}
