/*
 * Decodes the reply to a quiz submission. It carries nothing but the trailing sid, so Load reads
 * just four bytes.
 */
using System.IO;
using UnityEngine;
/**
	提交答卷
*/
class toc_player_quiz_select : toc_base
{

	public override string Typ { get { return "player"; } }
	public override string Key { get { return "quiz_select"; } }
	public override string Name { get { return "toc_player_quiz_select"; } }
	public override int Id { get { return 131282; } }
	public override void Load(BinaryReader br)
	{
		sid = br.ReadUInt32();
	}
}
