/*
 * Decodes team state: two one-byte flags, then a UInt16-counted list of members, each read as an
 * Int64 id and a boolean ready flag, then sid.
 */
using System;
using System.IO;
class toc_corps_team_info : toc_base
{
		public bool is_matching;
		public bool is_fighting;
	public p_corps_team_player[] list;
	public override string Typ { get { return "corps"; } }
	public override string Key { get { return "team_info"; } }
	public override string Name { get { return "toc_corps_team_info"; } }
	public override int Id { get { return 0x0007002a; } }
	public override void Load(BinaryReader br) {
		is_matching = br.ReadBoolean();
		is_fighting = br.ReadBoolean();

		// A count of 0 yields an empty array, so list is never null after Load returns.
		UInt16 __list_len = br.ReadUInt16();
		p_corps_team_player[] __list = new p_corps_team_player[__list_len];
		for (Int32 i=0; i< __list_len; i++) {
			p_corps_team_player __list_i = new p_corps_team_player();
			__list_i.id = br.ReadInt64();
			__list_i.ready = br.ReadBoolean();
			__list[i] = __list_i;
		}
		list = __list;
		sid = br.ReadUInt32();
	}
}
