/*
 * Encodes the view_ranks request: an Int64 player_id, a name string through SaveString, then the
 * sid.
 */
using System.IO;

/*
  查看排行榜
 */
public class tos_player_view_ranks :tos_base  {
	
	/*玩家ID*/
	public long player_id = 0;
	
	/*妖怪名字*/
	public string name;
				 
	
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
            return "view_ranks";
        }
    }

    public override string Name
    {
        get
        {
            return "tos_player_view_ranks";
        }
    }

    public override int Id
    {
        get
        {
            return 131309;
        }
    }

    public override void Save(BinaryWriter bw)
    {		
        {
		bw.Write(this.player_id);
		}
		{
		// name follows the fixed 8-byte id, so its encoded length never changes where player_id
		// sits.
		SaveString(bw, this.name);
		}

		
        bw.Write(this.sid);
    }

}
