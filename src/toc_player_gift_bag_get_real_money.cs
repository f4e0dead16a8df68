/*
 * Decodes the reply to a gift bag price request: one 32-bit amount, then sid, under the same id,
 * 131280, as the request.
 */
using System.IO;
using UnityEngine;
/**
	返回请求礼包礼券价格
*/
class toc_player_gift_bag_get_real_money : toc_base
{
	public int need_money_number;

	public override string Typ { get { return "player"; } }
	public override string Key { get { return "gift_bag_get_real_money"; } }
	public override string Name { get { return "toc_player_gift_bag_get_real_money"; } }
	public override int Id { get { return 131280; } }
	public override void Load(BinaryReader br)
	{
		need_money_number = br.ReadInt32();
		sid = br.ReadUInt32();
	}
}
