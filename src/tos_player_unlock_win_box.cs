/*
 * Encodes the unlock_win_box request: an Int32 win_box_slot_index, then the sid.
 */
using System.IO;

/*
  解锁宝箱
 */
public class tos_player_unlock_win_box :tos_base  {
	
	/*宝箱块位置*/
	public int win_box_slot_index;
				 
	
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
            return "unlock_win_box";
        }
    }

    public override string Name
    {
        get
        {
            return "tos_player_unlock_win_box";
        }
    }

    public override int Id
    {
        get
        {
            return 131301;
        }
    }

    public override void Save(BinaryWriter bw)
    {		
        {
		// The reply under 131301 returns only a success flag, not the slot index.
		bw.Write(this.win_box_slot_index);
		}

		
        bw.Write(this.sid);
    }

}
