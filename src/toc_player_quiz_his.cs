/*
 * Decodes quiz history: a list of quiz records with a 16-bit count, then sid. Each record is five
 * 32-bit ints followed by one boolean reward flag.
 */
using System.IO;
using UnityEngine;
//-------------------自定义class-------------------
public class p_quiz_info
{
    public int id;
    public int season_id;
    public int stage_id;
    public int team_id;
    public int amount;
    public bool reward;
}
//-------------------自定义class-------------------	
/**
	返回请求答题历史数据
*/
class toc_player_quiz_his : toc_base
{
	public p_quiz_info[] infos;

	public override string Typ { get { return "player"; } }
	public override string Key { get { return "quiz_his"; } }
	public override string Name { get { return "toc_player_quiz_his"; } }
	public override int Id { get { return 131283; } }
	public override void Load(BinaryReader br)
	{
		{
	int len = br.ReadUInt16();
	p_quiz_info[] list = new p_quiz_info[len];
	// Each record takes 5 × 4 + 1 = 21 bytes. For example, 3 records plus the 2-byte count and the
	// 4-byte sid make 2 + 63 + 4 = 69 bytes in all.
	for (int i = 0; i < len; i++) {
				p_quiz_info sub_data = new p_quiz_info();
			sub_data.id = br.ReadInt32();
			sub_data.season_id = br.ReadInt32();
			sub_data.stage_id = br.ReadInt32();
			sub_data.team_id = br.ReadInt32();
			sub_data.amount = br.ReadInt32();
			// The reward flag is the last field of each record, so the next record's id starts
			// right after this byte.
			sub_data.reward = br.ReadBoolean();
	list[i] = sub_data;
	}
	infos = list;
		}
		sid = br.ReadUInt32();
	}
}
