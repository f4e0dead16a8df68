/*
 * Encodes a VIP data request that carries only sid. Its reply sends back two flags and a voucher
 * cost.
 */
using System.IO;
using UnityEngine;
/**
	请求获取VIP数据
*/
class tos_player_vip_data : tos_base
{

	public override string Typ { get { return "player"; } }
	public override string Key { get { return "vip_data"; } }
	public override string Name { get { return "tos_player_vip_data"; } }
	public override int Id { get { return 131290; } }
	public override void Save(BinaryWriter bw)
	{
		bw.Write(sid);
	}
}
