/*
 * Decodes the view_win_box_info reply: a 16-bit counted list of p_timer_box_win_box_data slots,
 * then two Int32 values, wait_open_slot_index and win_box_slots_count, then the sid.
 */
using System.IO;

/*
  玩家查看宝箱信息
 */
public class toc_player_view_win_box_info :toc_base  {
	
	/*宝箱块位置*/
	public p_timer_box_win_box_data[] win_box_slots;
	
	/*等待打开块位置*/
	public int wait_open_slot_index;
	
	/*宝箱块总数*/
	public int win_box_slots_count;
				 
	
    public override string Typ
    {
        get
        {
            return "player";
        }
    }

    public override string Key
    {
        get
        {
            return "view_win_box_info";
        }
    }

    public override string Name
    {
        get
        {
            return "toc_player_view_win_box_info";
        }
    }

    public override int Id
    {
        get
        {
            return 131300;
        }
    }

    public override void Load(BinaryReader br)
    {		
        {
		    
		    int win_box_slots_len = (int)br.ReadUInt16();
		    // Each slot is five Int32 values plus one Int64, or 28 bytes, so 4 slots take 2 + 112
		    // bytes.
		    p_timer_box_win_box_data[] win_box_slots = new p_timer_box_win_box_data[win_box_slots_len];
		    for (int win_box_slots_idx = 0; win_box_slots_idx < win_box_slots_len; win_box_slots_idx ++)
		    {
		        var win_box_slots__v = new p_timer_box_win_box_data();  
		win_box_slots__v.box_slot_index = br.ReadInt32();
win_box_slots__v.box_type_id = br.ReadInt32();
win_box_slots__v.dan_id = br.ReadInt32();
win_box_slots__v.box_item_id = br.ReadInt32();
win_box_slots__v.box_status = br.ReadInt32();
// open_time is the only 8-byte field in a slot, and it is read last.
win_box_slots__v.open_time = br.ReadInt64();


		        win_box_slots[win_box_slots_idx] = win_box_slots__v;
		    }
		    this.win_box_slots = win_box_slots;
		
		}
		{
		this.wait_open_slot_index = br.ReadInt32();
		}
		{
		// win_box_slots_count is read from the stream, not taken from the array length, and
		// nothing here compares the two.
		this.win_box_slots_count = br.ReadInt32();
		}

		
        this.sid = br.ReadUInt32();
    }

}
