/*
 * Decodes the server's reply to an achievement level reward claim. It reads the level id, then a
 * boolean result, then the trailing sid, in a fixed order that must match the sender.
 */
using System.IO;
using UnityEngine;
/**
	返回领取成就等级奖励
*/
class toc_player_achievement_level_reward : toc_base
{
	public int achievement_level_id;
	public bool result;

	public override string Typ { get { return "player"; } }
	public override string Key { get { return "achievement_level_reward"; } }
	public override string Name { get { return "toc_player_achievement_level_reward"; } }
	public override int Id { get { return 131279; } }
	public override void Load(BinaryReader br)
	{
		achievement_level_id = br.ReadInt32();
		// ReadBoolean consumes a single byte, and any nonzero byte reads as true.
		result = br.ReadBoolean();
		sid = br.ReadUInt32();
	}
}
