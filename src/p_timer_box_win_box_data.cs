/*
 * Plain data holder for one box slot, with its type, item and status, plus a 64-bit open time.
 */
using UnityEngine;
//-------------------自定义class-------------------
public class p_timer_box_win_box_data
{
	public int box_slot_index;
	public int box_type_id;
	public int dan_id;
	public int box_item_id;
	public int box_status;
	public long open_time;
}
//-------------------自定义class-------------------	
