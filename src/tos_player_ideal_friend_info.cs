/*
 * Encodes the ideal_friend_info request, which has no payload, so only the sid is written. The
 * reply under Id 131318 carries the list and the type string.
 */
using System.IO;

/*
  理想队友信息请求
 */
public class tos_player_ideal_friend_info :tos_base  {
				 
	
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
            return "ideal_friend_info";
        }
    }

    public override string Name
    {
        get
        {
            return "tos_player_ideal_friend_info";
        }
    }

    public override int Id
    {
        get
        {
            return 131318;
        }
    }

    public override void Save(BinaryWriter bw)
    {		

		
        bw.Write(this.sid);
    }

}
