/*
 * Decodes one updated mission plus an activeness value and sid. The mission fields are read in the
 * same six-field order used for each list entry in toc_corps_mission_data.
 */
using System;
using System.IO;
class toc_corps_notify_mission : toc_base
{
	public p_corps_mission mission;
	[global::졶.NORVINOSerialize(0, false)]
	public Int32 activeness;
	public override string Typ { get { return "corps"; } }
	public override string Key { get { return "notify_mission"; } }
	public override string Name { get { return "toc_corps_notify_mission"; } }
	public override int Id { get { return 0x00070021; } }
	public override void Load(BinaryReader br) {
		p_corps_mission __mission = new p_corps_mission();
		__mission.id = br.ReadInt32();
		__mission.type = br.ReadInt32();
		__mission.status = br.ReadInt32();
		__mission.progress = br.ReadInt32();
		__mission.partake = br.ReadInt32();
		__mission.finisher = LoadString(br);
		mission = __mission;
		// activeness comes after the variable-length finisher string.
		activeness = br.ReadInt32();
		sid = br.ReadUInt32();
	}
}
