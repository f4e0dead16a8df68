/*
 * Decodes the ideal_friend_info reply: a 16-bit counted list of p_ideal_friend_info records, a
 * type string, and then the sid. Each record mixes Int32, Int64, three booleans and two LoadString
 * strings, so its byte size varies with the names. ideal_friends is assigned only after the loop
 * finishes, so a truncated stream throws and leaves the old array.
 */
using System.IO;
/// <summary>
/// Load fills these fields in the order they are declared. The booleans stay false and the numbers
/// stay 0 until they are read.
/// </summary>
public class p_ideal_friend_info {		
		public p_ideal_friend_info()
		{

		}
		    public int relation_id = 0;
    public string nick_name;
    public string other_name;
    public bool selected;
    public bool is_ideal_friend;
    public long player_id = 0;
    public int value = 0;
    public int last_update_time = 0;
    public bool is_full = false;
	}
/*
  理想队友信息响应
 */
public class toc_player_ideal_friend_info :toc_base  {
	
	/*理想队友信息列表*/
	public p_ideal_friend_info[] ideal_friends;
	
	/*类型*/
	public string type;
				 
	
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
            return "ideal_friend_info";
        }
    }

    public override string Name
    {
        get
        {
            return "toc_player_ideal_friend_info";
        }
    }

    public override int Id
    {
        get
        {
            return 131318;
        }
    }

    public override void Load(BinaryReader br)
    {		
        {
		    
		    int ideal_friends_len = (int)br.ReadUInt16();
		    p_ideal_friend_info[] ideal_friends = new p_ideal_friend_info[ideal_friends_len];
		    for (int ideal_friends_idx = 0; ideal_friends_idx < ideal_friends_len; ideal_friends_idx ++)
		    {
		        var ideal_friends__v = new p_ideal_friend_info();  
		ideal_friends__v.relation_id = br.ReadInt32();
ideal_friends__v.nick_name = LoadString(br);
ideal_friends__v.other_name = LoadString(br);
// ReadBoolean consumes one byte, and any nonzero byte reads as true.
ideal_friends__v.selected = br.ReadBoolean();
ideal_friends__v.is_ideal_friend = br.ReadBoolean();
ideal_friends__v.player_id = br.ReadInt64();
ideal_friends__v.value = br.ReadInt32();
ideal_friends__v.last_update_time = br.ReadInt32();
ideal_friends__v.is_full = br.ReadBoolean();


		        ideal_friends[ideal_friends_idx] = ideal_friends__v;
		    }
		    this.ideal_friends = ideal_friends;
		
		}
		{
		// type is read after the list, using the same LoadString call as the names.
		this.type = LoadString(br);
		}

		
        this.sid = br.ReadUInt32();
    }

}
