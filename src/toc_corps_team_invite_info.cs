/*
 * Decodes a message holding a player's Int64 id and name string, then sid, read in that fixed
 * order. The string's length decides where sid starts.
 */
using System;
using System.IO;
class toc_corps_team_invite_info : toc_base
{
		public Int64 player_id;
		public string player_name;
	public override string Typ { get { return "corps"; } }
	public override string Key { get { return "team_invite_info"; } }
	public override string Name { get { return "toc_corps_team_invite_info"; } }
	public override int Id { get { return 0x0007002c; } }
	public override void Load(BinaryReader br) {
		player_id = br.ReadInt64();
		player_name = LoadString(br);
		sid = br.ReadUInt32();
	}
}
