/*
 * Encodes a quiz submission of four 32-bit ints in this order: season, stage, team and amount,
 * then sid.
 */
using System.IO;
using UnityEngine;
/**
	提交答卷
*/
class tos_player_quiz_select : tos_base
{
	public int season_id;
	public int stage_id;
	public int team_id;
	public int amount;

	public override string Typ { get { return "player"; } }
	public override string Key { get { return "quiz_select"; } }
	public override string Name { get { return "tos_player_quiz_select"; } }
	public override int Id { get { return 131282; } }
	public override void Save(BinaryWriter bw)
	{
		bw.Write(season_id);
		bw.Write(stage_id);
		bw.Write(team_id);
		// amount is the last of the four ints; its reply carries no data beyond sid.
		bw.Write(amount);
		bw.Write(sid);
	}
}
