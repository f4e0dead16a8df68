/*
 * Encodes a notice that the recharge page was opened. It carries only sid, under id 131291.
 */
using System.IO;
using UnityEngine;
/**
	请求进入充值页面
*/
class tos_player_vip_in_recharge_interface : tos_base
{

	public override string Typ { get { return "player"; } }
	public override string Key { get { return "vip_in_recharge_interface"; } }
	public override string Name { get { return "tos_player_vip_in_recharge_interface"; } }
	public override int Id { get { return 131291; } }
	public override void Save(BinaryWriter bw)
	{
		bw.Write(sid);
	}
}
