/*
 * Encodes the open_win_box request: an Int32 win_box_slot_index, then the is_use_vounch flag as
 * one byte, then the sid.
 */
using System.IO;

/*
  打开宝箱
 */
public class tos_player_open_win_box :tos_base  {
	
	/*宝箱块位置*/
	public int win_box_slot_index;
	
	/*是否使用替罪羊符*/
	public bool is_use_vounch;
				 
	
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
            return "tos_player_open_win_box";
        }
    }

    public override int Id
    {
        get
        {
            return 131302;
        }
    }

    public override void Save(BinaryWriter bw)
    {		
        {
		// The slot index is written exactly as given, with no range check here.
		bw.Write(this.win_box_slot_index);
		}
		{
		bw.Write(this.is_use_vounch);
		}

		
        bw.Write(this.sid);
    }

}
