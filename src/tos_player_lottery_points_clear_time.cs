/*
 * Encodes a lottery countdown clear request: the lottery type as a 32-bit int, then sid. The reply
 * sends back the same type with clear seconds.
 */
using System.IO;
using UnityEngine;
/**
	请求神秘商店抽奖倒计时清零
*/
class tos_player_lottery_points_clear_time : tos_base
{
	public int lottery_type;

	public override string Typ { get { return "player"; } }
	public override string Key { get { return "lottery_points_clear_time"; } }
	public override string Name { get { return "tos_player_lottery_points_clear_time"; } }
	public override int Id { get { return 131276; } }
	public override void Save(BinaryWriter bw)
	{
		bw.Write(lottery_type);
		bw.Write(sid);
	}
}
