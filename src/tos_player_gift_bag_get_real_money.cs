/*
 * Encodes a gift bag price request: the mall id, then the money type index, as 32-bit ints, then
 * sid. The reply sends back one price amount.
 */
using System.IO;
using UnityEngine;
/**
	请求礼包礼券价格
*/
class tos_player_gift_bag_get_real_money : tos_base
{
	public int mall_id;
	public int money_type_index;

	public override string Typ { get { return "player"; } }
	public override string Key { get { return "gift_bag_get_real_money"; } }
	public override string Name { get { return "tos_player_gift_bag_get_real_money"; } }
	public override int Id { get { return 131280; } }
	public override void Save(BinaryWriter bw)
	{
		bw.Write(mall_id);
		bw.Write(money_type_index);
		bw.Write(sid);
	}
}
