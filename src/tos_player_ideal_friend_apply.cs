/*
 * Encodes the ideal_friend_apply request in this order: Int64 player_id, Int32 relation_id, two
 * strings through SaveString, then the sid.
 */
using System.IO;

/*
  理想队友发起请求
 */
public class tos_player_ideal_friend_apply :tos_base  {
	
	/*玩家ＩＤ*/
	public long player_id = 0;
	
	/*理想队友Id*/
	public int relation_id = 0;
	
	/*发起人的昵称*/
	public string my_name;
	
	/*被邀请人的昵称*/
	public string not_my_name;
				 
	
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
            return "ideal_friend_apply";
        }
    }

    public override string Name
    {
        get
        {
            return "tos_player_ideal_friend_apply";
        }
    }

    public override int Id
    {
        get
        {
            return 131319;
        }
    }

    public override void Save(BinaryWriter bw)
    {		
        {
		bw.Write(this.player_id);
		}
		{
		bw.Write(this.relation_id);
		}
		{
		// Both names go through SaveString, so any handling of null or empty names is decided
		// there, not here.
		SaveString(bw, this.my_name);
		}
		{
		SaveString(bw, this.not_my_name);
		}

		
        bw.Write(this.sid);
    }

}
