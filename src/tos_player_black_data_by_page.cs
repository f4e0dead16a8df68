/*
 * Encodes a black list page request: the page number first, then sid. The reply sends back page
 * along with start, count and the entries.
 */
using System.IO;
using UnityEngine;
/**
	分页请求黑名单数据
*/
class tos_player_black_data_by_page : tos_base
{	
	public int page;

	public override string Typ { get { return "player"; } }
	public override string Key { get { return "black_data_by_page"; } }
	public override string Name { get { return "tos_player_black_data_by_page"; } }
	public override int Id { get { return 131294;} }
	public override void Save(BinaryWriter bw) 
	{
		bw.Write(page);
		bw.Write(sid);
	}

}
