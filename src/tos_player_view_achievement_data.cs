/*
 * Encodes the view_achievement_data request: an Int64 player_id, then the sid.
 */
using System.IO;

/*
  查看成就
 */
public class tos_player_view_achievement_data :tos_base  {
	
	/*玩家ID 为0查自己的*/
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
            return "view_achievement_data";
        }
    }

    public override string Name
    {
        get
        {
            return "tos_player_view_achievement_data";
        }
    }

    public override int Id
    {
        get
        {
            return 131307;
        }
    }

    public override void Save(BinaryWriter bw)
    {		
        {
		// player_id takes 8 bytes, and if it is never set it goes out as 0.
		bw.Write(this.player_id);
		}

		
        bw.Write(this.sid);
    }

}
