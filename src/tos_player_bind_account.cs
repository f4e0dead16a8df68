/*
 * Encodes the bind_account request: the account string through SaveString, then the sid.
 */
using System.IO;

/*
  玩家绑定通行证
 */
public class tos_player_bind_account :tos_base  {
	
	/*通行证 Email手机*/
	public string account;
				 
	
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
            return "bind_account";
        }
    }

    public override string Name
    {
        get
        {
            return "tos_player_bind_account";
        }
    }

    public override int Id
    {
        get
        {
            return 131310;
        }
    }

    public override void Save(BinaryWriter bw)
    {		
        {
		// account is written before the sid. The reply under the same Id carries only the sid.
		SaveString(bw, this.account);
		}

		
        bw.Write(this.sid);
    }

}
