/*
 * Decodes a team-leave message as a single boolean is_kick byte followed by sid;
 * tos_corps_team_leave sends only sid.
 */
using System.IO;
class toc_corps_team_leave : toc_base
{
		public bool is_kick;
	public override string Typ { get { return "corps"; } }
	public override string Key { get { return "team_leave"; } }
	public override string Name { get { return "toc_corps_team_leave"; } }
	public override int Id { get { return 0x0007002f; } }
	public override void Load(BinaryReader br) {
		is_kick = br.ReadBoolean();
		sid = br.ReadUInt32();
}
}
