/*
 * Decodes the fight achieve message: a counted list of strings, then from and to as Int32, then
 * the trailing sid.
 */
using System;
using System.IO;

class toc_fight_achieve : toc_base
{
	public System.String[] achieve_list;
	public System.Int32 from;
	public System.Int32 to;

	public override string Typ { get { return "fight"; } }
	public override string Key { get { return "achieve"; } }
	public override string Name { get { return "toc_fight_achieve"; } }
	public override int Id { get { return 0x40031; } }

	public override void Load(BinaryReader br)
	{
		{
			// The count is an unsigned 16-bit value, so the list holds 0 to 65535 strings, and
			// zero gives an empty array rather than null.
			int sz = br.ReadUInt16();
			System.String[] temp = new System.String[sz];
			for (int i = 0; i < sz; i++)
			{
				temp[i] = LoadString(br);
			}
			achieve_list = temp;
		}
		from = br.ReadInt32();
		to = br.ReadInt32();
		sid = br.ReadUInt32();
	}
}
