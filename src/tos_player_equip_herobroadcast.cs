/*
 * Encodes a hero broadcast request: one 32-bit uid, then sid, under id 131296, which the broadcast
 * reply also uses.
 */
using System.IO;
using UnityEngine;
/**
发送装备的英雄广播数据
*/
class tos_player_equip_herobroadcast : tos_base
{
	public int uid;

	public override string Typ { get { return "player"; } }
	public override string Key { get { return "equip_herobroadcast"; } }
	public override string Name { get { return "tos_player_equip_herobroadcast"; } }
	public override int Id { get { return 131296;} }
	public override void Save(BinaryWriter bw) 
	{
		bw.Write(uid);
		bw.Write(sid);
	}

}
