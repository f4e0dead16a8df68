/*
 * Decodes VIP data: a boolean, a 32-bit voucher cost and a second boolean, then sid.
 */
using System.IO;
using UnityEngine;
/**
	返回请求获取VIP数据
*/
class toc_player_vip_data : toc_base
{
	public bool vip_level_down_first_in_recharge;
	public int vounch_cost;
	public bool vip_level_down_state;

	public override string Typ { get { return "player"; } }
	public override string Key { get { return "vip_data"; } }
	public override string Name { get { return "toc_player_vip_data"; } }
	public override int Id { get { return 131290; } }
	public override void Load(BinaryReader br)
	{
		// The two booleans sit on either side of the int, so swapping any of these reads would
		// shift every later value.
		vip_level_down_first_in_recharge = br.ReadBoolean();
		vounch_cost = br.ReadInt32();
		vip_level_down_state = br.ReadBoolean();
		sid = br.ReadUInt32();
	}
}
