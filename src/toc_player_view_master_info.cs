/*
 * Decodes master info for a player: level, score, a has-master flag, the master's name and 64-bit
 * id, two apprentice counts, then sid.
 */
using System.IO;
using UnityEngine;

class toc_player_view_master_info : toc_base
{
	/**
		师傅等级
	*/
	public int master_level;
	/**
		积分
	*/
	public int score;
	/**
		是否有师傅
	*/
	public bool has_master;
	/**
		师傅名字
	*/
	public string master_name;
	/**
		师傅的id
	*/
	public long master_id;
	/**
		未出师弟子数
	*/
	public int under_graduate_apprentice_count;
	/**
		已出师弟子数
	*/
	public int graduate_apprentice_count;

	public override string Typ { get { return "player"; } }
	public override string Key { get { return "view_master_info"; } }
	public override string Name { get { return "toc_player_view_master_info"; } }
	public override int Id { get { return 131295; } }
	public override void Load(BinaryReader br)
	{
		master_level = br.ReadInt32();
		score = br.ReadInt32();
		// has_master does not gate what follows: master_name and master_id are read whatever the
		// flag is, so the stream must carry them in both cases.
		has_master = br.ReadBoolean();
		master_name = LoadString(br);
		// master_id is read as 8 bytes, matching the 64-bit player_id that
		// tos_player_view_master_info sends.
		master_id = br.ReadInt64();
		under_graduate_apprentice_count = br.ReadInt32();
		graduate_apprentice_count = br.ReadInt32();
		sid = br.ReadUInt32();
	}
}
