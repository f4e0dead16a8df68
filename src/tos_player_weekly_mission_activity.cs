/*
 * Encodes a weekly mission activity request that carries only sid. Its reply sends back one 32-bit
 * activity value.
 */
using System.IO;
using UnityEngine;
/**
	请求周常任务活跃度，当前周活跃任务活跃度,每周1 6点重制数据
*/
class tos_player_weekly_mission_activity : tos_base
{

	public override string Typ { get { return "player"; } }
	public override string Key { get { return "weekly_mission_activity"; } }
	public override string Name { get { return "tos_player_weekly_mission_activity"; } }
	public override int Id { get { return 131277; } }
	public override void Save(BinaryWriter bw)
	{
		bw.Write(sid);
	}
}
