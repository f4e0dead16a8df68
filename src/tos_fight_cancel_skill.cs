/*
 * Encodes a skill-cancel request as skill_id, then sid, both written little-endian by
 * BinaryWriter. Its Id matches toc_fight_cancel_skill.
 */
using System;
using System.IO;

class tos_fight_cancel_skill : tos_base
{
	public System.Int32 skill_id;

	public override string Typ { get { return "fight"; } }
	public override string Key { get { return "cancel_skill"; } }
	public override string Name { get { return "tos_fight_cancel_skill"; } }
	public override int Id { get { return 0x40024; } }

	public override void Save(BinaryWriter bw)
	{
		bw.Write(skill_id);
		bw.Write(sid);
	}
}
