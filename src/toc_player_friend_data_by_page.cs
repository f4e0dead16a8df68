/*
 * Decodes one page of followed players. It reads page, start and count as 32-bit ints, then a list
 * of friend records with a 16-bit count, then sid.
 */
using System.IO;
using UnityEngine;
/**
	分页请求关注信息
*/
class toc_player_friend_data_by_page : toc_base
{
	public int page;
	public int start;
	public int count;
	public p_friend_data[] list;

	public override string Typ { get { return "player"; } }
	public override string Key { get { return "friend_data_by_page"; } }
	public override string Name { get { return "toc_player_friend_data_by_page"; } }
	public override int Id { get { return 131292; } }
	public override void Load(BinaryReader br)
	{
		page = br.ReadInt32();
		start = br.ReadInt32();
		count = br.ReadInt32();
		{
	// This count limits the page to 65535 records, and a count of 0 gives an empty array; it is
	// read apart from the count field above.
	int len = br.ReadUInt16();
	p_friend_data[] list = new p_friend_data[len];
	for (int i = 0; i < len; i++) {
				p_friend_data sub_data = new p_friend_data();
			// Each record takes 41 fixed bytes plus two strings: an 8-byte player id, eight 32-bit
			// ints and one boolean. The layout is the same as in the fans and black list page
			// replies.
			sub_data.player_id = br.ReadInt64();
			sub_data.name = LoadString(br);
			sub_data.sex = br.ReadInt32();
			sub_data.icon = br.ReadInt32();
			sub_data.honor = br.ReadInt32();
			sub_data.level = br.ReadInt32();
			sub_data.handle = br.ReadInt32();
			sub_data.logout_time = br.ReadInt32();
			sub_data.nick_name = LoadString(br);
			sub_data.fight = br.ReadBoolean();
			sub_data.vip_level = br.ReadInt32();
			sub_data.head_frame_id = br.ReadInt32();
	list[i] = sub_data;
	}
	this.list = list;
		}
		sid = br.ReadUInt32();
	}

}
