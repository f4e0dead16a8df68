/*
 * Encodes a crown box info request that carries only sid, under id 131298, which the info reply
 * also uses.
 */
using System.IO;
using UnityEngine;
/**
	请求显示皇冠宝箱信息
*/
class tos_player_view_crown_box_info : tos_base
{

	public override string Typ { get { return "player"; } }
	public override string Key { get { return "view_crown_box_info"; } }
	public override string Name { get { return "tos_player_view_crown_box_info"; } }
	public override int Id { get { return 131298; } }
	public override void Save(BinaryWriter bw)
	{
		bw.Write(sid);
	}
}
