/*
 * Encodes a request to claim an achievement level reward: the 32-bit level id, then sid, under id
 * 131279.
 */
using System.IO;
using UnityEngine;
/**
	请求领取成就等级奖励
*/
class tos_player_achievement_level_reward : tos_base
{
	public int achievement_level_id;

	public override string Typ { get { return "player"; } }
	public override string Key { get { return "achievement_level_reward"; } }
	public override string Name { get { return "tos_player_achievement_level_reward"; } }
	public override int Id { get { return 131279; } }
	public override void Save(BinaryWriter bw)
	{
		bw.Write(achievement_level_id);
		// sid is written last, in the same place where the matching reply reads it.
		bw.Write(sid);
	}
}
