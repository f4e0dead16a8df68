/*
 * Decodes the open_win_box result: a success flag, then a 16-bit counted list of
 * p_timer_box_item_data entries, then the sid. Load reads them in that fixed order.
 */
using System.IO;

/*
  打开宝箱结果
 */
public class toc_player_open_win_box :toc_base  {
	
	/*是否解锁成功*/
	public bool is_open_success;
	
	/*获得物品列表*/
	public p_timer_box_item_data[] timer_box_item_list;
				 
	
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
            return "open_win_box";
        }
    }

    public override string Name
    {
        get
        {
            return "toc_player_open_win_box";
        }
    }

    public override int Id
    {
        get
        {
            return 131302;
        }
    }

    public override void Load(BinaryReader br)
    {		
        {
		// The flag is one byte, and any nonzero value reads as true.
		this.is_open_success = br.ReadBoolean();
		}
		{
		    
		    // The count is read after the flag and can be up to 65535. Each entry is two Int32
		    // values, or 8 bytes, so 4 entries take 2 + 32 bytes.
		    int timer_box_item_list_len = (int)br.ReadUInt16();
		    p_timer_box_item_data[] timer_box_item_list = new p_timer_box_item_data[timer_box_item_list_len];
		    for (int timer_box_item_list_idx = 0; timer_box_item_list_idx < timer_box_item_list_len; timer_box_item_list_idx ++)
		    {
		        var timer_box_item_list__v = new p_timer_box_item_data();  
		timer_box_item_list__v.item_id = br.ReadInt32();
timer_box_item_list__v.item_count = br.ReadInt32();


		        timer_box_item_list[timer_box_item_list_idx] = timer_box_item_list__v;
		    }
		    // The list is read even when is_open_success is false, because nothing here skips it.
		    this.timer_box_item_list = timer_box_item_list;
		
		}

		
        this.sid = br.ReadUInt32();
    }

}
