/*
 * Decodes an upgrade_max_member message as an Int32 max_member, a money_type string, an Int32
 * money_amount and then sid. tos_corps_upgrade_max_member writes these fields in the same order.
 */
using System;
using System.IO;
class toc_corps_upgrade_max_member : toc_base
{
		public Int32 max_member;
		public string money_type;
		public Int32 money_amount;
	public override string Typ { get { return "corps"; } }
	public override string Key { get { return "upgrade_max_member"; } }
	public override string Name { get { return "toc_corps_upgrade_max_member"; } }
	public override int Id { get { return 0x00070028; } }
	public override void Load(BinaryReader br) {
		max_member = br.ReadInt32();
		money_type = LoadString(br);
		money_amount = br.ReadInt32();
		sid = br.ReadUInt32();
	}
}
