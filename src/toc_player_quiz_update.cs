/*
 * Decodes the reply to a quiz update request: one boolean byte saying whether a reward is waiting,
 * then sid.
 */
using System.IO;
using UnityEngine;
/**
	返回请求答题更新
*/
class toc_player_quiz_update : toc_base
{
	public bool have_reward;

	public override string Typ { get { return "player"; } }
	public override string Key { get { return "quiz_update"; } }
	public override string Name { get { return "toc_player_quiz_update"; } }
	public override int Id { get { return 131285; } }
	public override void Load(BinaryReader br)
	{
		have_reward = br.ReadBoolean();
		sid = br.ReadUInt32();
	}
}
