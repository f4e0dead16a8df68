/*
 * Decodes the send_friend_info reply into one ceil, which holds a list of player_info entries and
 * a receive_num count. Load reads the 16-bit entry count, then each entry as an Int32 followed by
 * an Int64, then receive_num, then the sid. player_info is also used by
 * toc_player_send_friend_info_update.
 */
using System.IO;
public class player_info {		
		public player_info()
		{

		}
		    public int same_day_send_num = 0;
    public long player_id = 0;
	}
/// <summary>
/// A container built by Load. players stays null until Load assigns the array.
/// </summary>
public class ceil {		
		public ceil()
		{

		}
		    public player_info[] players;
    public int receive_num = 0;
	}
/*
  获取火焰信息结果
 */
public class toc_player_send_friend_info :toc_base  {
	
	/*火焰间*/
	public ceil info;
				 
	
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
            return "send_friend_info";
        }
    }

    public override string Name
    {
        get
        {
            return "toc_player_send_friend_info";
        }
    }

    public override int Id
    {
        get
        {
            return 131315;
        }
    }

    public override void Load(BinaryReader br)
    {		
        {
		    ceil info = new ceil();
		    {
		    // Each entry is 12 bytes, so two entries take 2 + 24 bytes before receive_num.
		    int _pl_players_len = (int)br.ReadUInt16();
            player_info[] _pl_players = new player_info[_pl_players_len];
            for (int _pl_players_idx = 0; _pl_players_idx < _pl_players_len; _pl_players_idx++)
            {
                var _ps_players = new player_info();
_ps_players.same_day_send_num = br.ReadInt32();
_ps_players.player_id = br.ReadInt64();


                _pl_players[_pl_players_idx] = _ps_players;
            }
            info.players = _pl_players;
            }
{
info.receive_num = br.ReadInt32();
}

		    // info is assigned to the field only after both the list and receive_num have been
		    // read.
		    this.info = info;
		
		}

		
        this.sid = br.ReadUInt32();
    }

}
