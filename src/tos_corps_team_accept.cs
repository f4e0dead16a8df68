/*
 * Encodes a team-accept request as an Int64 player id, a one-byte boolean and sid, the same order
 * toc_corps_team_accept.Load reads them back.
 */
using System;
using System.IO;
class tos_corps_team_accept : tos_base
{
		public Int64 player_id;
		public bool accept;
	public override string Typ { get { return "corps"; } }
	public override string Key { get { return "team_accept"; } }
	public override string Name { get { return "tos_corps_team_accept"; } }
	public override int Id { get { return 0x0007002d; } }
	public override void Save(BinaryWriter bw) {
		bw.Write(player_id);
		bw.Write(accept);
		bw.Write(sid);
	}
}
