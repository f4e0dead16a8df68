/*
 * Decodes the view_comment_guide_info reply: an Int64 start_time, an Int32 status, then the sid,
 * in that order.
 */
using System.IO;

/*
  查看用户完善资料引导状态和时间
 */
public class toc_player_view_comment_guide_info :toc_base  {
	
	/*开始时间戳毫秒*/
	public long start_time = 0;
	
	/*状态 正常0 开始引导1 拒绝引导2 已评论3*/
	public int status = 0;
				 
	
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
            return "toc_player_view_comment_guide_info";
        }
    }

    public override int Id
    {
        get
        {
            return 131326;
        }
    }

    public override void Load(BinaryReader br)
    {		
        {
		this.start_time = br.ReadInt64();
		}
		{
		// status is stored as the raw Int32 that was read, and no allowed values are checked here.
		this.status = br.ReadInt32();
		}

		
        this.sid = br.ReadUInt32();
    }

}
