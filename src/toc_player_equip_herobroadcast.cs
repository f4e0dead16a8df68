/*
 * Decodes a message that carries one 32-bit equip item uid followed by sid, under id 131296, which
 * the uid-sending request also uses.
 */
using System.IO;
using UnityEngine;

class toc_player_equip_herobroadcast : toc_base
{
	public int equip_item_uid;

	public override string Typ { get { return "player"; } }
	public override string Key { get { return "equip_herobroadcast"; } }
	public override string Name { get { return "toc_player_equip_herobroadcast"; } }
	public override int Id { get { return 131296; } }
	public override void Load(BinaryReader br)
	{
		equip_item_uid = br.ReadInt32();
		sid = br.ReadUInt32();
	}
}
