/*
 * Encodes the get_ideal_friend_info request: the Int64 player_id, then the sid.
 */
using System.IO;

/*
  获取理想队友基本信息请求
 */
public class tos_player_get_ideal_friend_info :tos_base  {
	
	/*玩家Ｉｄ*/
	public long player_id = 0;
				 
	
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
            return "get_ideal_friend_info";
        }
    }

    public override string Name
    {
        get
        {
            return "tos_player_get_ideal_friend_info";
        }
    }

    public override int Id
    {
        get
        {
            return 131324;
        }
    }

    public override void Save(BinaryWriter bw)
    {		
        {
		// bw.Write(long) writes 8 little-endian bytes. The reply also ends its payload with an
		// Int64 player_id.
		bw.Write(this.player_id);
		}

		
        bw.Write(this.sid);
    }

}
