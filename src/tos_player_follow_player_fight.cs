/*
 * Encodes a request to follow a player's fight changes. player_id is a long, so the writer puts
 * out 8 bytes before sid.
 */
using System.IO;
using UnityEngine;
/**
	请求关注玩家战力变化通知
*/
class tos_player_follow_player_fight : tos_base
{
	public long player_id;

	public override string Typ { get { return "player"; } }
	public override string Key { get { return "follow_player_fight"; } }
	public override string Name { get { return "tos_player_follow_player_fight"; } }
	public override int Id { get { return 131286; } }
	public override void Save(BinaryWriter bw)
	{
		bw.Write(player_id);
		bw.Write(sid);
	}
}
