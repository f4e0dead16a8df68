/*
 * Decodes the list of events that are open at the current login, with each event's named
 * preconditions nested inside it. The outer list and each inner list carry their own 16-bit count,
 * and sid closes the message. The two precondition types hold nothing beyond their fields.
 */
using System.IO;
using UnityEngine;

//-------------------自定义class-------------------
public class precondition_data
{
    public string condition_name;
    public int data;
}
//-------------------自定义class-------------------	
//-------------------自定义class-------------------
public class p_event_start_login_time
{
    public int event_id;
    public precondition_data[] precondition_datas;
}
//-------------------自定义class-------------------	
class toc_player_event_list_start_login_time : toc_base
{
	//包含当前登录时间已经开启的列表
    //表示当前已经开启活动的列表
    public p_event_start_login_time[] lists;

	public override string Typ { get { return "player"; } }
    public override string Key { get { return "event_list_start_login_time"; } }
    public override string Name { get { return "toc_player_event_list_start_login_time"; } }
    public override int Id { get { return 131297; } }
    public override void Load(BinaryReader br)
    {
        {
	int len = br.ReadUInt16();
	p_event_start_login_time[] list = new p_event_start_login_time[len];
	for (int i = 0; i < len; i++) {
				p_event_start_login_time sub_data = new p_event_start_login_time();
			sub_data.event_id = br.ReadInt32();
			{
	// Each event's precondition count is read right after its event_id. For example, an outer
	// count of 2 whose events have inner counts 1 and 0 reads id, 1, one name and int pair, then
	// id, 0, and then sid.
	int len1 = br.ReadUInt16();
	precondition_data[] list1 = new precondition_data[len1];
	for (int i1 = 0; i1 < len1; i1++) {
				precondition_data sub_data1 = new precondition_data();
			// The condition name uses the inherited LoadString helper, so its byte length depends
			// on that helper.
			sub_data1.condition_name = LoadString(br);
			sub_data1.data = br.ReadInt32();
	list1[i1] = sub_data1;} // end for
	sub_data.precondition_datas = list1;
		}
	list[i] = sub_data;
	} // end for
	// The decoded array lands in lists, not in a field named list; the local list only holds the
	// array while it is built.
	this.lists = list;
		}
		sid = br.ReadUInt32();
    }
}
