/*
 * Encodes a request for the win box info panel. It carries only sid, under id 131300.
 */
using System.IO;
using UnityEngine;
/**
	请求显示胜利宝箱信息面板
*/
class tos_player_view_win_box_info : tos_base
{

	public override string Typ { get { return "player"; } }
	public override string Key { get { return "view_win_box_info"; } }
	public override string Name { get { return "tos_player_view_win_box_info"; } }
	public override int Id { get { return 131300; } }
	public override void Save(BinaryWriter bw)
	{
		bw.Write(sid);
	}
}
