/*
 * Encodes a quiz update request that carries only sid. Its reply sends back a single reward flag.
 */
using System.IO;
using UnityEngine;
/**
	请求查看答题更新
*/
class tos_player_quiz_update : tos_base
{

	public override string Typ { get { return "player"; } }
	public override string Key { get { return "quiz_update"; } }
	public override string Name { get { return "tos_player_quiz_update"; } }
	public override int Id { get { return 131285; } }
	public override void Save(BinaryWriter bw)
	{
		bw.Write(sid);
	}
}
