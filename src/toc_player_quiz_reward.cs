/*
 * Decodes the reply to a quiz reward claim: one 32-bit reward amount, then sid, under id 131284,
 * which the claim request also uses.
 */
using System.IO;
using UnityEngine;
/**
	返回领取答题奖励
*/
class toc_player_quiz_reward : toc_base
{
	public int reward_amount;

	public override string Typ { get { return "player"; } }
	public override string Key { get { return "quiz_reward"; } }
	public override string Name { get { return "toc_player_quiz_reward"; } }
	public override int Id { get { return 131284; } }
	public override void Load(BinaryReader br)
	{
		reward_amount = br.ReadInt32();
		sid = br.ReadUInt32();
	}
}
