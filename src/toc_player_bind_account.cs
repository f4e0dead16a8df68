/*
 * Decodes the server's bind_account reply, which has no fields of its own. Load reads only the
 * trailing unsigned 32-bit sid.
 */
using System.IO;

/*
  玩家绑定通行证
 */
public class toc_player_bind_account :toc_base  {
				 
	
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
            return "toc_player_bind_account";
        }
    }

    public override int Id
    {
        get
        {
            // This is the same Id, 131310, as tos_player_bind_account, the request with the same
            // Key.
            return 131310;
        }
    }

    public override void Load(BinaryReader br)
    {		

		
        this.sid = br.ReadUInt32();
    }

}
