/*
 * Decodes two server-to-client corps messages from a BinaryReader: a list of lottery boxes, and a
 * list of mall boxes plus a refresh timestamp. Each Load reads fields strictly in wire order, with
 * each list preceded by a UInt16 count, and reads the inherited sid last, so the reader must start
 * at the beginning of the message body.
 */
using System;
using System.IO;
/// <summary>
/// A plain record with no read logic of its own; toc_corps_openlottery.Load fills it field by
/// field.
/// </summary>
class p_corps_lotterybox
{
		public Int32 box_id;
		public Int32 lottery_id;
		public bool can_use;

}

class toc_corps_openlottery : toc_base
{
	public p_corps_lotterybox[] list;
	public override string Typ { get { return "corps"; } }
	public override string Key { get { return "openlottery"; } }
	public override string Name { get { return "toc_corps_openlottery"; } }
	public override int Id { get { return 0x00070019; } }
	public override void Load(BinaryReader br) {

		// The UInt16 prefix caps the list at 65535 entries. A count of 0 leaves list as an empty
		// array, not null.
		UInt16 __list_len = br.ReadUInt16();
		p_corps_lotterybox[] __list = new p_corps_lotterybox[__list_len];
		for (Int32 i=0; i< __list_len; i++) {
			p_corps_lotterybox __list_i = new p_corps_lotterybox();
			__list_i.box_id = br.ReadInt32();
			__list_i.lottery_id = br.ReadInt32();
			__list_i.can_use = br.ReadBoolean();
			__list[i] = __list_i;
		}
		list = __list;
		sid = br.ReadUInt32();
	}
}



class toc_corps_enter_mall : toc_base
{
	public p_corps_mallbox[] list;
	public Int32 next_flush_timestamp;
	public override string Typ { get { return "corps"; } }
	public override string Key { get { return "enter_mall"; } }
	public override string Name { get { return "toc_corps_enter_mall"; } }
	public override int Id { get { return 0x0007001d; } }
	public override void Load(BinaryReader br) {

		UInt16 __list_len = br.ReadUInt16();
		p_corps_mallbox[] __list = new p_corps_mallbox[__list_len];
		for (Int32 i=0; i< __list_len; i++) {
			p_corps_mallbox __list_i = new p_corps_mallbox();
			__list_i.box_id = br.ReadInt32();
			__list_i.mall_id = br.ReadInt32();
			__list_i.item_count = br.ReadInt32();
			__list_i.can_use = br.ReadBoolean();
			__list_i.highest_bidder_id = br.ReadInt32();
			__list_i.highest_bidder_name = LoadString(br);
			__list_i.highest_bid = br.ReadInt32();
			__list[i] = __list_i;
		}
		list = __list;
		// The timestamp comes after the whole list, so it is read only once every mall box has
		// been consumed.
		next_flush_timestamp = br.ReadInt32();
		sid = br.ReadUInt32();
	}
}
