/*
 * Encodes a quiz reward claim: a 32-bit quiz id, then sid. The reply sends back the reward amount.
 */
using System.IO;
using UnityEngine;
/**
	领取答题奖励
*/
class tos_player_quiz_reward : tos_base
{
	public int id;

	public override string Typ { get { return "player"; } }
	public override string Key { get { return "quiz_reward"; } }
	public override string Name { get { return "tos_player_quiz_reward"; } }
	public override int Id { get { return 131284; } }
	public override void Save(BinaryWriter bw)
	{
		bw.Write(id);
		bw.Write(sid);
	}
}
