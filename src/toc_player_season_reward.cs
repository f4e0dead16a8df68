/*
 * Decodes the season_reward message: a season byte (0 to 255), an Int32 honor_max, then the sid,
 * in that order.
 */
using System.IO;

/*
  赛季奖励
 */
public class toc_player_season_reward :toc_base  {
	
	/*赛季*/
	public byte season = 0;
	
	/*光耀最大值*/
	public int honor_max = 0;
				 
	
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
            return "season_reward";
        }
    }

    public override string Name
    {
        get
        {
            return "toc_player_season_reward";
        }
    }

    public override int Id
    {
        get
        {
            // This is the same Id as tos_player_season_reward, the request that sends only its
            // sid.
            return 131312;
        }
    }

    public override void Load(BinaryReader br)
    {		
        {
		this.season = br.ReadByte();
		}
		{
		this.honor_max = br.ReadInt32();
		}

		
        this.sid = br.ReadUInt32();
    }

}
