/*
 * Encodes the social_state request: one signed 16-bit action, then the sid.
 */
using System.IO;

/*
  玩家社交状态设置
 */
public class tos_player_social_state :tos_base  {
	
	/*社交动作*/
	public short action = 0;
				 
	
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
            return "social_state";
        }
    }

    public override string Name
    {
        get
        {
            return "tos_player_social_state";
        }
    }

    public override int Id
    {
        get
        {
            return 131305;
        }
    }

    public override void Save(BinaryWriter bw)
    {		
        {
		// Only the action is sent. The reply under 131305 reads back an Int16 action and a state
		// byte.
		bw.Write(this.action);
		}

		
        bw.Write(this.sid);
    }

}
