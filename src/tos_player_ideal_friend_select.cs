/*
 * Encodes the ideal_friend_select request: an Int64 player_id, then the sid.
 */
using System.IO;

/*
  展示或者隐藏理想队友
 */
public class tos_player_ideal_friend_select :tos_base  {
	
	/*玩家ID*/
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
            return "ideal_friend_select";
        }
    }

    public override string Name
    {
        get
        {
            return "tos_player_ideal_friend_select";
        }
    }

    public override int Id
    {
        get
        {
            return 131325;
        }
    }

    public override void Save(BinaryWriter bw)
    {		
        {
		// Only the 8-byte player_id goes out before the sid, with no relation_id as in apply.
		bw.Write(this.player_id);
		}

		
        bw.Write(this.sid);
    }

}
