/*
 * Decodes a head frame update: a string type first, then id and get_time as 32-bit ints, and sid
 * last.
 */
using System.IO;
using UnityEngine;
/**
	领取头像框
*/
class toc_player_frame_head_update : toc_base
{
	public string type;
	public int id;
	[global::졶.NORVINOSerialize(0, false)] public int get_time;

	public override string Typ { get { return "player"; } }
	public override string Key { get { return "frame_head_update"; } }
	public override string Name { get { return "toc_player_frame_head_update"; } }
	public override int Id { get { return 131287; } }
	public override void Load(BinaryReader br)
	{
		// type is read through the inherited LoadString helper, so the offsets of id and get_time
		// depend on how much that helper consumes.
		type = LoadString(br);
		id = br.ReadInt32();
		get_time = br.ReadInt32();
		sid = br.ReadUInt32();
	}
}
