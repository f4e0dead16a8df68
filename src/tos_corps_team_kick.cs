/*
 * Encodes a team-kick request as an Int64 player id and then sid, sharing Id 0x0007002e with
 * toc_corps_team_kick.
 */
using System;
using System.IO;
class tos_corps_team_kick : tos_base
{
		public Int64 player_id;
	public override string Typ { get { return "corps"; } }
	public override string Key { get { return "team_kick"; } }
	public override string Name { get { return "tos_corps_team_kick"; } }
	public override int Id { get { return 0x0007002e; } }
	public override void Save(BinaryWriter bw) {
		bw.Write(player_id);
		bw.Write(sid);
	}
}
