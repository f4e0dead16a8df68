/*
 * Encodes a skill-use request. It writes the skill id, then the position and target arrays, each
 * prefixed by a UInt16 count, then param serialized to JSON text, then sid. The fields start as
 * empty arrays and an empty CDict, so an unset request writes zero counts.
 */
using System;
using System.IO;

class tos_fight_use_skill : tos_base
{
	public System.Int32 skill_id;
	public System.Single[] pos = new System.Single[0];
	public System.Int32[] target = new System.Int32[0];
	public CDict param = new CDict();

	public override string Typ { get { return "fight"; } }
	public override string Key { get { return "use_skill"; } }
	public override string Name { get { return "tos_fight_use_skill"; } }
	public override int Id { get { return 0x40022; } }

	public override void Save(BinaryWriter bw)
	{
		bw.Write(skill_id);
		System.Single[] _pos = pos;
		Assert(_pos != null, "null value: this.pos", null);
		// Lengths are capped at 32767 before the UInt16 cast. For example, a three-element pos
		// writes the count 3 followed by three floats.
		Assert(_pos.Length <= 32767, "this.pos length out of range:", _pos.Length);
		bw.Write((System.UInt16)_pos.Length);
		for (int i = 0; i < _pos.Length; i++)
		{
			bw.Write(_pos[i]);
		}
		System.Int32[] _target = target;
		Assert(_target != null, "null value: this.target", null);
		Assert(_target.Length <= 32767, "this.target length out of range:", _target.Length);
		bw.Write((System.UInt16)_target.Length);
		for (int i = 0; i < _target.Length; i++)
		{
			bw.Write(_target[i]);
		}
		SaveString(bw, CJsonHelper.Save(param));
		bw.Write(sid);
	}
}
