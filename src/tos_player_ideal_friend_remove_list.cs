/*
 * Encodes the ideal_friend_remove_list request: an Int32 list_id, then the sid.
 */
using System.IO;

/*
  理想队友条目移除请求
 */
public class tos_player_ideal_friend_remove_list :tos_base  {
	
	/*条目ID*/
	public int list_id = 0;
				 
	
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
            return "ideal_friend_remove_list";
        }
    }

    public override string Name
    {
        get
        {
            return "tos_player_ideal_friend_remove_list";
        }
    }

    public override int Id
    {
        get
        {
            return 131323;
        }
    }

    public override void Save(BinaryWriter bw)
    {		
        {
		// list_id is written as 4 bytes, the same width as list_id in ideal_friend_op_info.
		bw.Write(this.list_id);
		}

		
        bw.Write(this.sid);
    }

}
