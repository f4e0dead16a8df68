/*
 * Encodes the send_mail_gift2 request: Int64 to_pid, Int32 uid and Int32 cnt, then the sid.
 */
using System.IO;

/*
  发送邮件和道具（CDK）
 */
public class tos_player_send_mail_gift2 :tos_base  {
	
	/*玩家ID*/
	public long to_pid;
	
	/*道具ID*/
	public int uid;
	
	/*道具数量*/
	public int cnt;
				 
	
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
            return "send_mail_gift2";
        }
    }

    public override string Name
    {
        get
        {
            return "tos_player_send_mail_gift2";
        }
    }

    public override int Id
    {
        get
        {
            return 131314;
        }
    }

    public override void Save(BinaryWriter bw)
    {		
        {
		// Unset fields are sent as 0. The payload before the sid is 8 + 4 + 4 = 16 bytes.
		bw.Write(this.to_pid);
		}
		{
		bw.Write(this.uid);
		}
		{
		bw.Write(this.cnt);
		}

		
        bw.Write(this.sid);
    }

}
