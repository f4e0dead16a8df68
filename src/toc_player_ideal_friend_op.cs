/*
 * Decodes the ideal_friend_op reply: a 16-bit counted list of ideal_friend_op_info entries, then a
 * friend_op_type string, then the sid. Each entry is read as two Int32 ids, three Int64 player
 * ids, two strings and three more Int32 values, in that order.
 */
using System.IO;
/// <summary>
/// A holder whose field order matches the read order in Load. Numbers default to 0 and strings to
/// null.
/// </summary>
public class ideal_friend_op_info {		
		public ideal_friend_op_info()
		{

		}
		    public int relation_id = 0;
    public int list_id = 0;
    public long player_one_id = 0;
    public long player_second_id = 0;
    public long sponsor_player_id = 0;
    public string my_name;
    public string other_name;
    public int stage = 0;
    public int list_type = 0;
    public int create_time = 0;
	}
/*
  理想队友操作信息响应
 */
public class toc_player_ideal_friend_op :toc_base  {
	
	/*理想队友操作信息列表*/
	public ideal_friend_op_info[] list_info;
	
	/*类型*/
	public string friend_op_type;
				 
	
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
            return "ideal_friend_op";
        }
    }

    public override string Name
    {
        get
        {
            return "toc_player_ideal_friend_op";
        }
    }

    public override int Id
    {
        get
        {
            return 131321;
        }
    }

    public override void Load(BinaryReader br)
    {		
        {
		    
		    int list_info_len = (int)br.ReadUInt16();
		    ideal_friend_op_info[] list_info = new ideal_friend_op_info[list_info_len];
		    for (int list_info_idx = 0; list_info_idx < list_info_len; list_info_idx ++)
		    {
		        var list_info__v = new ideal_friend_op_info();  
		list_info__v.relation_id = br.ReadInt32();
list_info__v.list_id = br.ReadInt32();
// The three Int64 reads take 24 bytes. With the five Int32 reads, each entry uses 44 fixed bytes
// plus whatever its two strings use.
list_info__v.player_one_id = br.ReadInt64();
list_info__v.player_second_id = br.ReadInt64();
list_info__v.sponsor_player_id = br.ReadInt64();
list_info__v.my_name = LoadString(br);
list_info__v.other_name = LoadString(br);
list_info__v.stage = br.ReadInt32();
list_info__v.list_type = br.ReadInt32();
list_info__v.create_time = br.ReadInt32();


		        list_info[list_info_idx] = list_info__v;
		    }
		    // The array is stored only after the loop completes. A count of 0 gives a zero-length
		    // array.
		    this.list_info = list_info;
		
		}
		{
		this.friend_op_type = LoadString(br);
		}

		
        this.sid = br.ReadUInt32();
    }

}
