/*
 * Decodes the reply to a weekly mission activity request: a single 32-bit activity value, then
 * sid.
 */
using System.IO;
using UnityEngine;
/**
	返回 请求周常任务活跃度，当前周活跃任务活跃度
*/
class toc_player_weekly_mission_activity : toc_base
{
	public int weekly_activity;

	public override string Typ { get { return "player"; } }
	public override string Key { get { return "weekly_mission_activity"; } }
	public override string Name { get { return "toc_player_weekly_mission_activity"; } }
	public override int Id { get { return 131277; } }
	public override void Load(BinaryReader br)
	{
		weekly_activity = br.ReadInt32();
		sid = br.ReadUInt32();
	}
}
