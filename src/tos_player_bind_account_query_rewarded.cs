/*
 * Encodes the bind_account_query_rewarded request, which has no payload, so Save writes only the
 * sid. The reply under Id 131311 carries a state byte.
 */
using System.IO;

/*
  查询绑定账号是否领取
 */
public class tos_player_bind_account_query_rewarded :tos_base  {
				 
	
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
            return "bind_account_query_rewarded";
        }
    }

    public override string Name
    {
        get
        {
            return "tos_player_bind_account_query_rewarded";
        }
    }

    public override int Id
    {
        get
        {
            return 131311;
        }
    }

    public override void Save(BinaryWriter bw)
    {		

		
        bw.Write(this.sid);
    }

}
