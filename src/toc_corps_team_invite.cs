/*
 * Decodes a team-invite message as an Int64 player id followed by sid, the same layout that
 * tos_corps_team_invite writes.
 */
using System;
using System.IO;
class toc_corps_team_invite : toc_base
{
		public Int64 player_id;
	public override string Typ { get { return "corps"; } }
	public override string Key { get { return "team_invite"; } }
	public override string Name { get { return "toc_corps_team_invite"; } }
	public override int Id { get { return 0x0007002b; } }
	public override void Load(BinaryReader br) {
		player_id = br.ReadInt64();
		sid = br.ReadUInt32();
	}
}
