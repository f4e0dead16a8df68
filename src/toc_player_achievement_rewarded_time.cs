/*
 * Decodes a reply that holds two lists of achievement id and time pairs, read back to back and
 * followed by sid. Each pair is two 32-bit ints, so each entry takes 8 bytes after its list's
 * count.
 */
using System.IO;
using UnityEngine;
//-------------------自定义class-------------------
public class achievement_reward_time
{
    public int achievement_id;
    public int rewarded_time;
}
//-------------------自定义class-------------------	
class toc_player_achievement_rewarded_time : toc_base
{
	public achievement_reward_time[] list; //领取时间，领取返回只返回这里
	public achievement_reward_time[] finish_time_list; //完成时间， 新增或者升级返回这里
	public override string Typ { get { return "player"; } }
	public override string Key { get { return "achievement_rewarded_time"; } }
	public override string Name { get { return "toc_player_achievement_rewarded_time"; } }
	public override int Id { get { return 131278; } }
	public override void Load(BinaryReader br)
	{
		{
	// Each list starts with an unsigned 16-bit count, so it holds at most 65535 entries; a count
	// of 0 gives an empty array, not null.
	int len = br.ReadUInt16();
	achievement_reward_time[] list = new achievement_reward_time[len];
	for (int i = 0; i < len; i++) {
				achievement_reward_time sub_data = new achievement_reward_time();
			sub_data.achievement_id = br.ReadInt32();
			sub_data.rewarded_time = br.ReadInt32();
	list[i] = sub_data;
	}
	this.list = list;
		}
		{
	// This block repeats the first one field for field. The stream carries no field tags, so the
	// two lists are told apart only by the order they are read in.
	int len = br.ReadUInt16();
	achievement_reward_time[] list = new achievement_reward_time[len];
	for (int i = 0; i < len; i++) {
				achievement_reward_time sub_data = new achievement_reward_time();
			sub_data.achievement_id = br.ReadInt32();
			sub_data.rewarded_time = br.ReadInt32();
	list[i] = sub_data;
	}
	finish_time_list = list;
		}
		// sid comes after both lists, so it is read only once every entry of both lists has been
		// consumed.
		sid = br.ReadUInt32();
	}
}
