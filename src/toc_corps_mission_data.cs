/*
 * Decodes a corps mission snapshot: a counted list of missions, an activeness value, a counted
 * list of Int32 reward entries and one member record, followed by sid. Neither the nested
 * member_info nor the top-level p_corps_mission has read logic. Load builds each of them field by
 * field, in the same order the bytes arrive. toc_corps_notify_mission reads the same six-field
 * mission layout.
 */
using System;
using System.IO;
class p_corps_mission
{
		public Int32 id;
		public Int32 type;
		public Int32 status;
		public Int32 progress;
		public Int32 partake;
		public string finisher;

}

class toc_corps_mission_data : toc_base
{
	public p_corps_mission[] mission_list;
	public Int32 activeness;
	public Int32[] rewarded_list;
	public member_info last_star;
	public override string Typ { get { return "corps"; } }
	public override string Key { get { return "mission_data"; } }
	public override string Name { get { return "toc_corps_mission_data"; } }
	public override int Id { get { return 0x00070020; } }
	public override void Load(BinaryReader br) {

		UInt16 __mission_list_len = br.ReadUInt16();
		p_corps_mission[] __mission_list = new p_corps_mission[__mission_list_len];
		for (Int32 __mission_list_i=0; __mission_list_i< __mission_list_len; __mission_list_i++) {
			p_corps_mission __mission_list_i_v = new p_corps_mission();
			__mission_list_i_v.id = br.ReadInt32();
			__mission_list_i_v.type = br.ReadInt32();
			__mission_list_i_v.status = br.ReadInt32();
			__mission_list_i_v.progress = br.ReadInt32();
			__mission_list_i_v.partake = br.ReadInt32();
			__mission_list_i_v.finisher = LoadString(br);
			__mission_list[__mission_list_i] = __mission_list_i_v;
		}
		mission_list = __mission_list;
		activeness = br.ReadInt32();
		// This second UInt16 prefix is reached only after every mission entry is consumed, so a
		// misread field above shifts this count.
		UInt16 __rewarded_list_len = br.ReadUInt16();
		Int32[] __rewarded_list = new Int32[__rewarded_list_len];
		for (Int32 __rewarded_list_i=0; __rewarded_list_i< __rewarded_list_len; __rewarded_list_i++) {
			__rewarded_list[__rewarded_list_i] = br.ReadInt32();
		}
		rewarded_list = __rewarded_list;
		// last_star has no length prefix and no presence flag, so Load always builds it and reads
		// all five of its fields.
		member_info __last_star = new member_info();
		__last_star.id = br.ReadInt64();
		__last_star.name = LoadString(br);
		__last_star.icon = br.ReadInt32();
		__last_star.vip_level = br.ReadInt32();
		__last_star.head_frame_id = br.ReadInt32();
		last_star = __last_star;
		sid = br.ReadUInt32();
	}

public class member_info
{
	public Int64 id;
	public string name;
	public Int32 icon;
	[global::졶.NORVINOSerialize(0, false)]
	public Int32 vip_level;
	[global::졶.NORVINOSerialize(0, false)]
	public Int32 head_frame_id;

}
}
