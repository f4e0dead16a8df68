/*
 * Encodes a fans page request: the page number first, then sid. The reply sends back page along
 * with start, count and the entries.
 */
using System.IO;
using UnityEngine;
/**
	分页请求粉丝
*/
class tos_player_fans_data_by_page : tos_base
{	
	public int page;

	public override string Typ { get { return "player"; } }
	public override string Key { get { return "fans_data_by_page"; } }
	public override string Name { get { return "tos_player_fans_data_by_page"; } }
	public override int Id { get { return 131293;} }
	public override void Save(BinaryWriter bw) 
	{
		bw.Write(page);
		bw.Write(sid);
	}

}
