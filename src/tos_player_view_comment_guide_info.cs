/*
 * Encodes the view_comment_guide_info request, which has no payload, so only the sid is written.
 * The reply under 131326 returns start_time and status.
 */
using System.IO;

/*
  查看用户完善资料引导状态和时间
 */
public class tos_player_view_comment_guide_info :tos_base  {
				 
	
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
            return "view_comment_guide_info";
        }
    }

    public override string Name
    {
        get
        {
            return "tos_player_view_comment_guide_info";
        }
    }

    public override int Id
    {
        get
        {
            return 131326;
        }
    }

    public override void Save(BinaryWriter bw)
    {		

		
        bw.Write(this.sid);
    }

}
