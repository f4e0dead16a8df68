/*
 * Decodes a list of recommended corps: a UInt16 count, then two Int64 ids, two strings and ten
 * Int32 fields for each corps, then sid.
 */
using System;
using System.IO;
class toc_corps_recmd_list : toc_base
{
		public p_corps_info_toc[] list;
	public override string Typ { get { return "corps"; } }
	public override string Key { get { return "recmd_list"; } }
	public override string Name { get { return "toc_corps_recmd_list"; } }
	public override int Id { get { return 0x00070026; } }
	public override void Load(BinaryReader br) {

		UInt16 __list_len = br.ReadUInt16();
		p_corps_info_toc[] __list = new p_corps_info_toc[__list_len];
		for (Int32 i=0; i< __list_len; i++) {
			p_corps_info_toc __list_i = new p_corps_info_toc();
			// Fields are read strictly in wire order. The strings make each entry's size variable,
			// so reordering any of these lines misaligns every later entry and the trailing sid.
			__list_i.corps_id = br.ReadInt64();
			__list_i.corps_name = LoadString(br);
			__list_i.leader_id = br.ReadInt64();
			__list_i.leader_name = LoadString(br);
			__list_i.member_cnt = br.ReadInt32();
			__list_i.level = br.ReadInt32();
			__list_i.max_member = br.ReadInt32();
			__list_i.fighting = br.ReadInt32();
			__list_i.enter_level = br.ReadInt32();
			__list_i.logo_pannel = br.ReadInt32();
			__list_i.logo_icon = br.ReadInt32();
			__list_i.logo_color = br.ReadInt32();
			__list_i.score = br.ReadInt32();
			__list_i.rank = br.ReadInt32();
			__list[i] = __list_i;
		}
		list = __list;
		sid = br.ReadUInt32();
	}
}
