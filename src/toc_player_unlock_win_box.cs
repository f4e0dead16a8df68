/*
 * Decodes the unlock_win_box result: one boolean success flag followed by the sid.
 */
using System.IO;

/*
  解锁宝箱信息
 */
public class toc_player_unlock_win_box :toc_base  {
	
	/*是否解锁成功，扣除解锁需要金额*/
	public bool is_unlock_success;
				 
	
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
            return "toc_player_unlock_win_box";
        }
    }

    public override int Id
    {
        get
        {
            // This Id, 131301, is shared with tos_player_unlock_win_box, whose request carries the
            // slot index.
            return 131301;
        }
    }

    public override void Load(BinaryReader br)
    {		
        {
		this.is_unlock_success = br.ReadBoolean();
		}

		
        this.sid = br.ReadUInt32();
    }

}
