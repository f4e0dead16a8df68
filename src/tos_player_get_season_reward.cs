/*
 * Encodes the get_season_reward request, which has no payload, so Save writes only the sid. Its
 * Id, 131313, differs from season_reward's 131312.
 */
using System.IO;

/*
  领取赛季奖励
 */
public class tos_player_get_season_reward :tos_base  {
				 
	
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
            return "get_season_reward";
        }
    }

    public override string Name
    {
        get
        {
            return "tos_player_get_season_reward";
        }
    }

    public override int Id
    {
        get
        {
            return 131313;
        }
    }

    public override void Save(BinaryWriter bw)
    {		

		
        bw.Write(this.sid);
    }

}
