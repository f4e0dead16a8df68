/*
 * Encodes a head frame data request that carries only sid. Its reply decodes a frame list and the
 * equipped id.
 */
using System.IO;
using UnityEngine;
/**
	获取头像框数据
*/
class tos_player_frame_head_data : tos_base
{

	public override string Typ { get { return "player"; } }
	public override string Key { get { return "frame_head_data"; } }
	public override string Name { get { return "tos_player_frame_head_data"; } }
	public override int Id { get { return 131288; } }
	public override void Save(BinaryWriter bw)
	{
		bw.Write(sid);
	}
}
