/*
 * Decodes a team-kick message as an Int64 player id and then sid, the same layout
 * tos_corps_team_kick writes under Id 0x0007002e.
 */
using System;
using System.IO;
class toc_corps_team_kick : toc_base
{
		public Int64 player_id;
	public override string Typ { get { return "corps"; } }
	public override string Key { get { return "team_kick"; } }
	public override string Name { get { return "toc_corps_team_kick"; } }
	public override int Id { get { return 0x0007002e; } }
	public override void Load(BinaryReader br) {
		player_id = br.ReadInt64();
		sid = br.ReadUInt32();
	}
}
