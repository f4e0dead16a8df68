/*
 * Encodes the ideal_friend_op request, which has no payload, so Save writes only the sid. The
 * reply under Id 131321 brings back the operation list.
 */
using System.IO;

/*
  理想队友操作信息请求
 */
public class tos_player_ideal_friend_op :tos_base  {
				 
	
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
            return "ideal_friend_op";
        }
    }

    public override string Name
    {
        get
        {
            return "tos_player_ideal_friend_op";
        }
    }

    public override int Id
    {
        get
        {
            return 131321;
        }
    }

    public override void Save(BinaryWriter bw)
    {		

		
        bw.Write(this.sid);
    }

}
