/*
 * Decodes an update that carries receive_num and a single player_info with no count prefix. Load
 * reads an Int32, then the entry's Int32 and Int64, then the sid.
 */
using System.IO;
/*
  获取火焰信息结果(更新)
 */
public class toc_player_send_friend_info_update :toc_base  {
	
	/*每日领取次数*/
	public int receive_num = 0;
	
	/*当前领取火焰信息*/
	public player_info info;
				 
	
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
            return "send_friend_info_update";
        }
    }

    public override string Name
    {
        get
        {
            return "toc_player_send_friend_info_update";
        }
    }

    public override int Id
    {
        get
        {
            return 131316;
        }
    }

    public override void Load(BinaryReader br)
    {		
        {
		this.receive_num = br.ReadInt32();
		}
		{
		    // A new player_info is created on each Load, so objects taken from an earlier info are
		    // not changed.
		    player_info info = new player_info();
		    {
info.same_day_send_num = br.ReadInt32();
}
{
info.player_id = br.ReadInt64();
}

		    this.info = info;
		
		}

		
        this.sid = br.ReadUInt32();
    }

}
