/*
 * Encodes the ideal_friend_agree request: an Int32 list_id, a boolean agree, then the sid.
 */
using System.IO;

/*
  理想队友申请回复
 */
public class tos_player_ideal_friend_agree :tos_base  {
	
	/*理想队友条目ID*/
	public int list_id = 0;
	
	/*是否同意*/
	public bool agree;
				 
	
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
            return "ideal_friend_agree";
        }
    }

    public override string Name
    {
        get
        {
            return "tos_player_ideal_friend_agree";
        }
    }

    public override int Id
    {
        get
        {
            return 131322;
        }
    }

    public override void Save(BinaryWriter bw)
    {		
        {
		bw.Write(this.list_id);
		}
		{
		// bw.Write(bool) writes one byte, 1 for true and 0 for false.
		bw.Write(this.agree);
		}

		
        bw.Write(this.sid);
    }

}
