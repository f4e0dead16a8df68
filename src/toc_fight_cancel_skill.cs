/*
 * Decodes a skill-cancel notice. It reads the skill id, then the from and msgId fields inherited
 * from toc_fight_base, then sid. Its Id equals tos_fight_cancel_skill's.
 */
using System;
using System.IO;

class toc_fight_cancel_skill : toc_fight_base
{
	public System.Int32 skill_id;

	public override string Typ { get { return "fight"; } }
	public override string Key { get { return "cancel_skill"; } }
	public override string Name { get { return "toc_fight_cancel_skill"; } }
	public override int Id { get { return 0x40024; } }

	public override void Load(BinaryReader br)
	{
		skill_id = br.ReadInt32();
		from = br.ReadInt32();
		msgId = br.ReadUInt32();
		sid = br.ReadUInt32();
	}
}
