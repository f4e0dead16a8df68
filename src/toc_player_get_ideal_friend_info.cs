/*
 * Decodes the reply to get_ideal_friend_info. Load reads a 16-bit count and builds one
 * ideal_friend_personal_info per entry. After the list it reads an Int64 player_id and then the
 * sid. Entries contain strings of variable size, so one misread field shifts every byte after it.
 */
using System.IO;
/// <summary>
/// A plain holder filled by Load. Its fields are read in the same order they are declared here.
/// Numbers default to 0 and strings to null until they are read.
/// </summary>
public class ideal_friend_personal_info {		
		public ideal_friend_personal_info()
		{

		}
		    public int relation_id = 0;
    public int value = 0;
    public string nick_name;
    public string other_name;
    public long player_id = 0;
    public int icon = 0;
    public string name;
	}
/*
  获取理想队友基本信息响应
 */
public class toc_player_get_ideal_friend_info :toc_base  {
	
	/*理想队友基本信息列表*/
	public ideal_friend_personal_info[] lists;
	
	/*被查询人的待匹配列表ｉｄ*/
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
            return "toc_player_get_ideal_friend_info";
        }
    }

    public override int Id
    {
        get
        {
            return 131324;
        }
    }

    public override void Load(BinaryReader br)
    {		
        {
		    
		    // The count allows up to 65535 entries, and an empty list gives a zero-length array.
		    int lists_len = (int)br.ReadUInt16();
		    ideal_friend_personal_info[] lists = new ideal_friend_personal_info[lists_len];
		    for (int lists_idx = 0; lists_idx < lists_len; lists_idx ++)
		    {
		        var lists__v = new ideal_friend_personal_info();  
		lists__v.relation_id = br.ReadInt32();
lists__v.value = br.ReadInt32();
lists__v.nick_name = LoadString(br);
lists__v.other_name = LoadString(br);
lists__v.player_id = br.ReadInt64();
lists__v.icon = br.ReadInt32();
lists__v.name = LoadString(br);


		        lists[lists_idx] = lists__v;
		    }
		    this.lists = lists;
		
		}
		{
		// player_id follows the whole list, so it can only be read after every entry has been
		// consumed.
		this.player_id = br.ReadInt64();
		}

		
        this.sid = br.ReadUInt32();
    }

}
