/*
 * Decodes a message made of two flag-and-value pairs, each a boolean followed by an Int32, and
 * then the sid. Load reads all four fields no matter what the flags say.
 */
using System.IO;

/*
  获得宝箱皇冠推送
 */
public class toc_player_timer_box_ow :toc_base  {
	
	/*是否获得皇冠*/
	public bool is_add_crown;
		
	/*获得皇冠数量*/
	public int add_crown_count;

	/*是否获得宝箱*/
	public bool is_add_win_box;
		
	/*获得宝箱类型ID*/
	public int add_win_box_type_id;
				 
	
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
            return "timer_box_ow";
        }
    }

    public override string Name
    {
        get
        {
            return "toc_player_timer_box_ow";
        }
    }

    public override int Id
    {
        get
        {
            return 131303;
        }
    }

    public override void Load(BinaryReader br)
    {		
        {
		this.is_add_crown = br.ReadBoolean();
		}
		{
		// add_crown_count is read even when is_add_crown is false, so those 4 bytes are consumed
		// every time.
		this.add_crown_count = br.ReadInt32();
		}
		{
		this.is_add_win_box = br.ReadBoolean();
		}
		{
		this.add_win_box_type_id = br.ReadInt32();
		}

		
        this.sid = br.ReadUInt32();
    }

}
