/*
 * Encodes a team-invite request by writing the Int64 player id first and sid second, the same
 * order toc_corps_team_invite reads.
 */
using System;
using System.IO;
class tos_corps_team_invite : tos_base
{
		public Int64 player_id;
	public override string Typ { get { return "corps"; } }
	public override string Key { get { return "team_invite"; } }
	public override string Name { get { return "tos_corps_team_invite"; } }
	public override int Id { get { return 0x0007002b; } }
	public override void Save(BinaryWriter bw) {
		bw.Write(player_id);
		bw.Write(sid);
	}
}
