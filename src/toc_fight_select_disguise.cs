/*
 * Decodes a select_disguise message: a UInt16 count followed by that many Int32 disguise ids, then
 * sid.
 */
using System;
using System.IO;

class toc_fight_select_disguise : toc_base
{
	public System.Int32[] disguise_list;

	public override string Typ { get { return "fight"; } }
	public override string Key { get { return "select_disguise"; } }
	public override string Name { get { return "toc_fight_select_disguise"; } }
	public override int Id { get { return 0x4003a; } }

	public override void Load(BinaryReader br)
	{
		{
			// A count of 0 leaves disguise_list as an empty array.
			int sz = br.ReadUInt16();
			System.Int32[] temp = new System.Int32[sz];
			for (int i = 0; i < sz; i++)
			{
				temp[i] = br.ReadInt32();
			}
			disguise_list = temp;
		}
		sid = br.ReadUInt32();
	}
}
