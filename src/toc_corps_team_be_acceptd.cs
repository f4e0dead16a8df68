/*
 * Decodes a message carrying a player id, that player's name string and an accept flag, then sid.
 * The string sits between the two fixed-size fields.
 */
using System;
using System.IO;
class toc_corps_team_be_acceptd : toc_base
{
		public Int64 player_id;
		public string name;
		public bool accept;
	public override string Typ { get { return "corps"; } }
	public override string Key { get { return "team_be_acceptd"; } }
	public override string Name { get { return "toc_corps_team_be_acceptd"; } }
	public override int Id { get { return 0x00070031; } }
	public override void Load(BinaryReader br) {
		player_id = br.ReadInt64();
		name = LoadString(br);
		accept = br.ReadBoolean();
		sid = br.ReadUInt32();
}
}
