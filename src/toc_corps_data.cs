/*
 * Decodes the corps data message into a p_corps_data_toc snapshot, using the same byte layout as
 * toc_corps_create_corps. Load walks the header, the member list, the applicant list, six logo and
 * limit integers, the log list and the trailing counters, then reads the inherited sid. The reads
 * are strictly sequential and carry no field tags, so adding, removing or reordering one read
 * misaligns everything after it.
 */
using System.IO;

class toc_corps_data : toc_base {

    public override string Typ{
        get { return "corps"; }
    }
    public override string Key{
        get { return "data";}
    }
    public override string Name{
        get { return "toc_corps_data";}
    }
    public override int Id{
        get { return 458756;}
    }

	/// <summary>
	/// Set only once the full record has decoded; a truncated stream leaves the previous snapshot,
	/// or null before any Load.
	/// </summary>
	public p_corps_data_toc data;


    public override void Load(System.IO.BinaryReader br) {
        {
            p_corps_data_toc item = new p_corps_data_toc();
            // corps_id, creator_id and leader_id are 8-byte Int64 values; each name string is read
            // right after its id.
            item.corps_id = br.ReadInt64();
            item.level = br.ReadInt32();
            item.tribute = br.ReadInt32();
            item.name = toc_base.LoadString(br);
            item.notice = toc_base.LoadString(br);
            item.create_time = br.ReadInt32();
            item.creator_id = br.ReadInt64();
            item.creator_name = toc_base.LoadString(br);
            item.leader_id = br.ReadInt64();
            item.leader_name = toc_base.LoadString(br);
            {
                // A UInt16 length prefix, range 0 to 65535; for example 02 00 creates a
                // two-element array, and 00 00 an empty one rather than null.
                int ss = br.ReadUInt16();
                p_corps_member_toc[] smb = new p_corps_member_toc[ss];
                for (int s = 0; s < ss; s++) {
                    p_corps_member_toc item_s = new p_corps_member_toc();
                    // Per member: id, name, thirteen Int32 fields, the one-byte fight flag, then
                    // vip_level and head_frame_id, 69 fixed bytes besides the name.
                    item_s.id = br.ReadInt64();
                    item_s.name = toc_base.LoadString(br);
                    item_s.icon = br.ReadInt32();
                    item_s.level = br.ReadInt32();
                    item_s.logout_time = br.ReadInt32();
                    item_s.qualifying_win = br.ReadInt32();
                    item_s.member_type = br.ReadInt32();
                    item_s.fighting = br.ReadInt32();
                    item_s.week_fighting = br.ReadInt32();
                    item_s.handle = br.ReadInt32();
                    item_s.sex = br.ReadInt32();
                    item_s.hero_type = br.ReadInt32();
                    item_s.honor = br.ReadInt32();
                    item_s.score = br.ReadInt32();
                    item_s.corps_team_id = br.ReadInt32();
                    // The only Boolean in the member record; it sits between corps_team_id and
                    // vip_level.
                    item_s.fight = br.ReadBoolean();
                    item_s.vip_level = br.ReadInt32();
                    item_s.head_frame_id = br.ReadInt32();
                    smb[s] = item_s;
                }
                item.member_list = smb;
            }

            {
                int ss = br.ReadUInt16();
                p_corps_apply_toc[] smb = new p_corps_apply_toc[ss];
                for (int s = 0; s < ss; s++) {
                    p_corps_apply_toc item_s = new p_corps_apply_toc();
                    // Same applicant layout as the one in toc_corps_notify_apply: id, name, then
                    // seven Int32 values.
                    item_s.id = br.ReadInt64();
                    item_s.name = toc_base.LoadString(br);
                    item_s.icon = br.ReadInt32();
                    item_s.level = br.ReadInt32();
                    item_s.logout_time = br.ReadInt32();
                    item_s.qualifying_win = br.ReadInt32();
                    item_s.handle = br.ReadInt32();
                    item_s.vip_level = br.ReadInt32();
                    item_s.head_frame_id = br.ReadInt32();
                    smb[s] = item_s;
                }
                item.apply_list = smb;
            }

            // Read after the applicant list ends and before the log count, so their position
            // depends on both earlier lists being fully consumed.
            item.max_member = br.ReadInt32();
            item.fighting = br.ReadInt32();
            item.logo_pannel = br.ReadInt32();
            item.logo_icon = br.ReadInt32();
            item.logo_color = br.ReadInt32();
            item.enter_level = br.ReadInt32();
            {
                int ss = br.ReadUInt16();
                p_corps_log_toc[] smb = new p_corps_log_toc[ss];
                for (int s = 0; s < ss; s++) {
                    p_corps_log_toc item_s = new p_corps_log_toc();
                    // Log entries open with the icon integer; log_type, opr_name and mbr_name are
                    // the three strings, and the rest are Int32.
                    item_s.icon = br.ReadInt32();
                    item_s.log_type = toc_base.LoadString(br);
                    item_s.opr_name = toc_base.LoadString(br);
                    item_s.opr_type = br.ReadInt32();
                    item_s.mbr_name = toc_base.LoadString(br);
                    item_s.log_time = br.ReadInt32();
                    item_s.param = br.ReadInt32();
                    item_s.vip_level = br.ReadInt32();
                    item_s.head_frame_id = br.ReadInt32();
                    smb[s] = item_s;
                }
                item.log_list = smb;
            }

            item.score = br.ReadInt32();
            // A single byte, unlike the Int32 counters around it.
            item.is_preparing = br.ReadBoolean();
            item.rank = br.ReadInt32();
            item.total_member_count = br.ReadInt32();
            item.total_apply_count = br.ReadInt32();

            this.data = item;
        }

        // Read last; a payload shorter than expected ends in an exception before this line is
        // reached.
        this.sid = br.ReadUInt32();
    }
}
