/*
 * Decodes a list of per-player hurt values: a UInt16 count, then an Int64 player id and an Int32
 * hurt for each entry, then the trailing sid.
 */
using System;
using System.IO;
class toc_corps_get_hurt_list : toc_base
{
	public p_hurt_info[] list;
	public override string Typ { get { return "corps"; } }
	public override string Key { get { return "get_hurt_list"; } }
	public override string Name { get { return "toc_corps_get_hurt_list"; } }
	public override int Id { get { return 0x00070027; } }
	public override void Load(BinaryReader br) {

		UInt16 __list_len = br.ReadUInt16();
		p_hurt_info[] __list = new p_hurt_info[__list_len];
		for (Int32 i=0; i< __list_len; i++) {
			p_hurt_info __list_i = new p_hurt_info();
			__list_i.player_id = br.ReadInt64();
			__list_i.hurt = br.ReadInt32();
			__list[i] = __list_i;
		}
		list = __list;
		sid = br.ReadUInt32();
	}

/// <summary>
/// A nested record that only the Load above fills; Load reads the Int64 first and the Int32 second,
/// which is the wire layout.
/// </summary>
public class p_hurt_info
{
	public Int64 player_id;
	public Int32 hurt;

}
}
