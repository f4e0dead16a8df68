/*
 * Encodes the view_achievement_rewarded_time request: an Int64 player_id followed by the sid. This
 * is the same layout as tos_player_view_achievement_data, but under a different Id.
 */
using System.IO;

/*
  查看成就领奖时间
 */
public class tos_player_view_achievement_rewarded_time :tos_base  {
	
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
            return "view_achievement_rewarded_time";
        }
    }

    public override string Name
    {
        get
        {
            return "tos_player_view_achievement_rewarded_time";
        }
    }

    public override int Id
    {
        get
        {
            return 131308;
        }
    }

    public override void Save(BinaryWriter bw)
    {		
        {
		// If player_id is left at its default, 0 is what gets written.
		bw.Write(this.player_id);
		}

		
        bw.Write(this.sid);
    }

}
