/*
 * Decodes a skill-use notice laid out like tos_fight_use_skill: the skill id, a UInt16-counted
 * float position array, a UInt16-counted Int32 target array and a JSON string parsed into a CDict.
 * The from and msgId fields of toc_fight_base follow, then sid.
 */
using System;
using System.IO;

class toc_fight_use_skill : toc_fight_base
{
	public System.Int32 skill_id;
	public System.Single[] pos;
	public System.Int32[] target;
	public CDict param;

	public override string Typ { get { return "fight"; } }
	public override string Key { get { return "use_skill"; } }
	public override string Name { get { return "toc_fight_use_skill"; } }
	public override int Id { get { return 0x40022; } }

	public override void Load(BinaryReader br)
	{
		skill_id = br.ReadInt32();
		{
			int sz = br.ReadUInt16();
			System.Single[] temp = new System.Single[sz];
			for (int i = 0; i < sz; i++)
			{
				temp[i] = br.ReadSingle();
			}
			pos = temp;
		}
		{
			int sz = br.ReadUInt16();
			System.Int32[] temp = new System.Int32[sz];
			for (int i = 0; i < sz; i++)
			{
				temp[i] = br.ReadInt32();
			}
			target = temp;
		}
		// Because of the as cast, param is null when the parsed JSON is not a CDict.
		param = CJsonHelper.Load(LoadString(br)) as CDict;
		from = br.ReadInt32();
		msgId = br.ReadUInt32();
		sid = br.ReadUInt32();
	}
}
