/*
 * Encodes the comment_guide_comment request, which has no payload, so Save writes only the sid.
 * The reply under Id 131327 also carries nothing but the sid.
 */
using System.IO;

/*
  提交评论商店成功
 */
public class tos_player_comment_guide_comment :tos_base  {
				 
	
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
            return "comment_guide_comment";
        }
    }

    public override string Name
    {
        get
        {
            return "tos_player_comment_guide_comment";
        }
    }

    public override int Id
    {
        get
        {
            return 131327;
        }
    }

    public override void Save(BinaryWriter bw)
    {		

		
        bw.Write(this.sid);
    }

}
