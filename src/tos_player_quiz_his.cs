/*
 * Encodes a quiz history request that carries only sid, under id 131283, which the reply also
 * uses.
 */
using System.IO;
using UnityEngine;
/**
	请求答题历史数据
*/
class tos_player_quiz_his : tos_base
{

	public override string Typ { get { return "player"; } }
	public override string Key { get { return "quiz_his"; } }
	public override string Name { get { return "tos_player_quiz_his"; } }
	public override int Id { get { return 131283; } }
	public override void Save(BinaryWriter bw)
	{
		bw.Write(sid);
	}
}
