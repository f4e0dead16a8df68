/*
 * Encodes the social_action request: a signed 16-bit action, then the sid.
 */
using System.IO;

/*
  玩家社交动作
 */
public class tos_player_social_action :tos_base  {
	
	/*动作*/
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
            return "social_action";
        }
    }

    public override string Name
    {
        get
        {
            return "tos_player_social_action";
        }
    }

    public override int Id
    {
        get
        {
            return 131304;
        }
    }

    public override void Save(BinaryWriter bw)
    {		
        {
		// This writes two bytes, matching the Int16 that toc_player_social_action reads under Id
		// 131304.
		bw.Write(this.action);
		}

		
        bw.Write(this.sid);
    }

}
