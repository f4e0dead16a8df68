/*
 * Encodes the season_reward request, which has no payload, so only the sid is written. The reply
 * under 131312 returns season and honor_max.
 */
using System.IO;

/*
  显示赛季奖励
 */
public class tos_player_season_reward :tos_base  {
				 
	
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
            return "season_reward";
        }
    }

    public override string Name
    {
        get
        {
            return "tos_player_season_reward";
        }
    }

    public override int Id
    {
        get
        {
            return 131312;
        }
    }

    public override void Save(BinaryWriter bw)
    {		

		
        bw.Write(this.sid);
    }

}
