/*
 * Encodes the social_invite_friends request: a platform string, a counted list of id strings, then
 * the sid.
 */
using System.IO;

/*
  玩家社交邀请好友集合
 */
public class tos_player_social_invite_friends :tos_base  {
	
	/*平台名称*/
	public string platform;
	
	/*平台玩家ID列表*/
	public string[] ids;
				 
	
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
            return "social_invite_friends";
        }
    }

    public override string Name
    {
        get
        {
            return "tos_player_social_invite_friends";
        }
    }

    public override int Id
    {
        get
        {
            return 131306;
        }
    }

    public override void Save(BinaryWriter bw)
    {		
        {
		SaveString(bw, this.platform);
		}
		{
		    var p = (this.ids);
		    // The two Assert calls require ids to be non-null and to hold at most 0x7fff (32767)
		    // entries, before the count is cast to ushort.
		    Assert(p != null, "null value: this.ids");
		    Assert(p.Length <= 0x7fff, "this.ids length out of range:", p.Length);
            bw.Write((ushort)p.Length);
            for (int i = 0; i < p.Length; i++)
            {
                // Each id is written in array order through SaveString, so element sizes vary with
                // string length.
                SaveString(bw, p[i]);
            }
		}

		
        bw.Write(this.sid);
    }

}
