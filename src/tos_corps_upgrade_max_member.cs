/*
 * Encodes a member-cap upgrade request as Int32 max_member, the money_type string through the
 * inherited SaveString, Int32 money_amount and then sid. This matches the read order in
 * toc_corps_upgrade_max_member.
 */
using System;
using System.IO;
class tos_corps_upgrade_max_member : tos_base
{
		public Int32 max_member;
		public string money_type;
		public Int32 money_amount;
	public override string Typ { get { return "corps"; } }
	public override string Key { get { return "upgrade_max_member"; } }
	public override string Name { get { return "tos_corps_upgrade_max_member"; } }
	public override int Id { get { return 0x00070028; } }
	public override void Save(BinaryWriter bw) {
		bw.Write(max_member);
		SaveString(bw, money_type);
		bw.Write(money_amount);
		bw.Write(sid);
	}
}
