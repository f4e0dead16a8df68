/*
 * Encodes the send_friend_info request, which has no payload, so Save writes only the sid. The
 * reply under 131315 returns a ceil with its player list.
 */
using System.IO;

/*
  获取火焰信息
 */
public class tos_player_send_friend_info :tos_base  {
				 
	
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
            return "send_friend_info";
        }
    }

    public override string Name
    {
        get
        {
            return "tos_player_send_friend_info";
        }
    }

    public override int Id
    {
        get
        {
            return 131315;
        }
    }

    public override void Save(BinaryWriter bw)
    {		

		
        bw.Write(this.sid);
    }

}
