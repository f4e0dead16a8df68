/*
 * Encodes the ideal_friend_delete request: one Int64 player_id followed by the sid.
 */
using System.IO;

/*
  理想队友解除请求
 */
public class tos_player_ideal_friend_delete :tos_base  {
	
	/*玩家ＩＤ*/
	public long player_id = 0;
				 
	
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
            return "ideal_friend_delete";
        }
    }

    public override string Name
    {
        get
        {
            return "tos_player_ideal_friend_delete";
        }
    }

    public override int Id
    {
        get
        {
            return 131320;
        }
    }

    public override void Save(BinaryWriter bw)
    {		
        {
		// If the caller never sets player_id it stays 0, and it is written as is.
		bw.Write(this.player_id);
		}

		
        bw.Write(this.sid);
    }

}
