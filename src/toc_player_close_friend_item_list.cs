/*
 * Decodes a list of item records sent by the server. Load reads an unsigned 16-bit count, then
 * that many fixed-size records, then the sid.
 */
using System.IO;

/*
  查看亲密度奖励时装列表
 */
public class toc_player_close_friend_item_list :toc_base  {
	
	/*时装列表*/
	public p_item_info_toc[] item_list;
				 
	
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
            return "close_friend_item_list";
        }
    }

    public override string Name
    {
        get
        {
            return "toc_player_close_friend_item_list";
        }
    }

    public override int Id
    {
        get
        {
            return 131317;
        }
    }

    public override void Load(BinaryReader br)
    {		
        {
		    
		    // The count is unsigned 16-bit, so there can be 0 to 65535 entries. A count of zero
		    // gives an empty array, not null.
		    int item_list_len = (int)br.ReadUInt16();
		    p_item_info_toc[] item_list = new p_item_info_toc[item_list_len];
		    for (int item_list_idx = 0; item_list_idx < item_list_len; item_list_idx ++)
		    {
		        var item_list__v = new p_item_info_toc();  
		// Each record is three little-endian Int32 values, or 12 bytes. Three items therefore take
		// 2 + 36 bytes before the sid.
		item_list__v.item_id = br.ReadInt32();
item_list__v.item_cnt = br.ReadInt32();
item_list__v.days = br.ReadInt32();


		        item_list[item_list_idx] = item_list__v;
		    }
		    // The array is stored on this only after every element is read. A stream that ends
		    // mid-list throws and leaves the previous item_list in place.
		    this.item_list = item_list;
		
		}

		
        this.sid = br.ReadUInt32();
    }

}
