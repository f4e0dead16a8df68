/*
 * Decodes the reply to a lottery countdown clear request: the lottery type and the clear seconds
 * as 32-bit ints, then sid.
 */
using System.IO;
using UnityEngine;
/**
	返回请求神秘商店抽奖倒计时清零
*/
class toc_player_lottery_points_clear_time : toc_base
{
	public int lottery_type;
	public int clear_seconds;

	public override string Typ { get { return "player"; } }
	public override string Key { get { return "lottery_points_clear_time"; } }
	public override string Name { get { return "toc_player_lottery_points_clear_time"; } }
	public override int Id { get { return 131276; } }
	public override void Load(BinaryReader br)
	{
		lottery_type = br.ReadInt32();
		// clear_seconds is a signed 32-bit value read exactly as sent, with no range check.
		clear_seconds = br.ReadInt32();
		sid = br.ReadUInt32();
	}
}
