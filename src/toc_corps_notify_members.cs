/*
 * Decodes a list of member change notifications: a 16-bit count, then for each entry a type string
 * followed by one full member record, then the inherited sid. The nested record has no length
 * prefix of its own, so each entry's size depends on its two strings and every field being read in
 * order.
 */
using System.IO;

class toc_corps_notify_members : toc_base {

    public override string Typ{
        get { return "corps"; }
    }
    public override string Key{
        get { return "notify_members";}
    }
    public override string Name{
        get { return "toc_corps_notify_members";}
    }
    public override int Id{
        get { return 458771;}
    }

	public notify_member[] list;

	/// <summary>
	/// Pairs the type string read for each entry with that entry's decoded member record.
	/// </summary>
	public class notify_member {
		public string type;
		public p_corps_member_toc member;
	}


    public override void Load(System.IO.BinaryReader br) {
        {
            int ss = br.ReadUInt16();
            notify_member[] smb = new notify_member[ss];
            for (int s = 0; s < ss; s++) {
                notify_member item_s = new notify_member();
                item_s.type = toc_base.LoadString(br);
                {
                    // Read inline in the same layout as member_list in toc_corps_data: 69 fixed
                    // bytes plus the name string.
                    p_corps_member_toc _i = new p_corps_member_toc();
                    _i.id = br.ReadInt64();
                    _i.name = toc_base.LoadString(br);
                    _i.icon = br.ReadInt32();
                    _i.level = br.ReadInt32();
                    _i.logout_time = br.ReadInt32();
                    _i.qualifying_win = br.ReadInt32();
                    _i.member_type = br.ReadInt32();
                    _i.fighting = br.ReadInt32();
                    _i.week_fighting = br.ReadInt32();
                    _i.handle = br.ReadInt32();
                    _i.sex = br.ReadInt32();
                    _i.hero_type = br.ReadInt32();
                    _i.honor = br.ReadInt32();
                    _i.score = br.ReadInt32();
                    _i.corps_team_id = br.ReadInt32();
                    // fight is the lone one-byte field; the two Int32 values after it still belong
                    // to this member.
                    _i.fight = br.ReadBoolean();
                    _i.vip_level = br.ReadInt32();
                    _i.head_frame_id = br.ReadInt32();

                    item_s.member = _i;
                }

                // Stored only after both the type string and the member record have been read.
                smb[s] = item_s;
            }
            this.list = smb;
        }


        this.sid = br.ReadUInt32();
    }
}
