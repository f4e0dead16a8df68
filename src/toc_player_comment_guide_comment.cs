/*
 * Decodes the server's answer to comment_guide_comment, which has no payload. Load reads only the
 * trailing unsigned 32-bit sid.
 */
using System.IO;

/*
  提交评论商店成功
 */
public class toc_player_comment_guide_comment :toc_base  {
				 
	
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
            return "toc_player_comment_guide_comment";
        }
    }

    public override int Id
    {
        get
        {
            // This is the same Id as tos_player_comment_guide_comment.
            return 131327;
        }
    }

    public override void Load(BinaryReader br)
    {		

		
        this.sid = br.ReadUInt32();
    }

}
