/*
 * Encodes a request whose only content is sid. Its reply, decoded by
 * toc_player_achievement_rewarded_time, uses the same id, 131278.
 */
using System.IO;
using UnityEngine;
/**
	请求成就界面,领取时间
*/
class tos_player_achievement_rewarded_time : tos_base
{

	public override string Typ { get { return "player"; } }
	public override string Key { get { return "achievement_rewarded_time"; } }
	public override string Name { get { return "tos_player_achievement_rewarded_time"; } }
	public override int Id { get { return 131278; } }
	public override void Save(BinaryWriter bw)
	{
		bw.Write(sid);
	}
}
