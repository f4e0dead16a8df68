/*
 * Decodes the social_action broadcast: one signed 16-bit action followed by the sid.
 */
using System.IO;

/*
  广播玩家社交动作
 */
public class toc_player_social_action :toc_base  {
	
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
            return "toc_player_social_action";
        }
    }

    public override int Id
    {
        get
        {
            return 131304;
        }
    }

    public override void Load(BinaryReader br)
    {		
        {
		// Int16 holds values from -32768 to 32767. This matches the short written by
		// tos_player_social_action under the same Id.
		this.action = br.ReadInt16();
		}

		
        this.sid = br.ReadUInt32();
    }

}
