/*
 * Decodes the social_state result: an Int16 action, a state byte, then the sid, in that order.
 */
using System.IO;

/*
  玩家社交状态设置结果
 */
public class toc_player_social_state :toc_base  {
	
	/*社交状态*/
	public short action = 0;
	
	/*状态值*/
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
            return "social_state";
        }
    }

    public override string Name
    {
        get
        {
            return "toc_player_social_state";
        }
    }

    public override int Id
    {
        get
        {
            return 131305;
        }
    }

    public override void Load(BinaryReader br)
    {		
        {
		// The action is read as Int16, the same width that tos_player_social_state writes under Id
		// 131305.
		this.action = br.ReadInt16();
		}
		{
		this.state = br.ReadByte();
		}

		
        this.sid = br.ReadUInt32();
    }

}
