/*
 * Encodes a followed-players page request: the page number first, then sid. The reply sends back
 * page along with start, count and the entries.
 */
using System.IO;
using UnityEngine;
/**
	分页请求关注信息
*/
class tos_player_friend_data_by_page : tos_base
{	
	public int page;

	public override string Typ { get { return "player"; } }
	public override string Key { get { return "friend_data_by_page"; } }
	public override string Name { get { return "tos_player_friend_data_by_page"; } }
	public override int Id { get { return 131292;} }
	public override void Save(BinaryWriter bw) 
	{
		bw.Write(page);
		bw.Write(sid);
	}

}
