/*
 * Decodes the reply to bind_account_query_rewarded. Load reads one state byte and then the
 * unsigned 32-bit sid, in that order.
 */
using System.IO;

/*
  绑定通行证奖励
 */
public class toc_player_bind_account_query_rewarded :toc_base  {
	
	/*绑定通行证奖励*/
	public byte state = 0;
				 
	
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
            return "toc_player_bind_account_query_rewarded";
        }
    }

    public override int Id
    {
        get
        {
            return 131311;
        }
    }

    public override void Load(BinaryReader br)
    {		
        {
		// The state byte (0 to 255) comes before the sid, so swapping these reads would misplace
		// both values.
		this.state = br.ReadByte();
		}

		
        this.sid = br.ReadUInt32();
    }

}
