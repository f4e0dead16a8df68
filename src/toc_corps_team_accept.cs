/*
 * Decodes a team-accept message as an Int64 player id, a one-byte boolean and sid;
 * tos_corps_team_accept writes the same layout under the same Id.
 */
using System;
using System.IO;
class toc_corps_team_accept : toc_base
{
		public Int64 player_id;
		public bool accept;
	public override string Typ { get { return "corps"; } }
	public override string Key { get { return "team_accept"; } }
	public override string Name { get { return "toc_corps_team_accept"; } }
	public override int Id { get { return 0x0007002d; } }
	public override void Load(BinaryReader br) {
		player_id = br.ReadInt64();
		accept = br.ReadBoolean();
		sid = br.ReadUInt32();
	}
}
