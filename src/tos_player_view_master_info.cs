/*
 * Encodes a master info request for the given 64-bit player id, followed by sid, under id 131295.
 */
using System.IO;
using UnityEngine;
//请求查看师傅信息
class tos_player_view_master_info : tos_base
{
	public long player_id;

	public override string Typ { get { return "player"; } }
	public override string Key { get { return "view_master_info"; } }
	public override string Name { get { return "tos_player_view_master_info"; } }
	public override int Id { get { return 131295;} }
	public override void Save(BinaryWriter bw) 
	{
		bw.Write(player_id);
		bw.Write(sid);
	}

}
