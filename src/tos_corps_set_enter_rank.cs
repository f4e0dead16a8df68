/*
 * Encodes a set-enter-rank request as the Int32 rank followed by sid. BinaryWriter writes rank as
 * four little-endian bytes.
 */
using System;
using System.IO;
class tos_corps_set_enter_rank : tos_base
{
		public Int32 rank;
	public override string Typ { get { return "corps"; } }
	public override string Key { get { return "set_enter_rank"; } }
	public override string Name { get { return "tos_corps_set_enter_rank"; } }
	public override int Id { get { return 0x00070025; } }
	public override void Save(BinaryWriter bw) {
		bw.Write(rank);
		bw.Write(sid);
	}
}
