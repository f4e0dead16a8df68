/*
 * Decodes the corps payload of the create_corps message into one p_corps_data_toc snapshot. Load
 * reads the corps header fields, then three count-prefixed lists (members, pending applications,
 * logs), then trailing counters, and finally the inherited sid. Every read is positional, so the
 * order of calls must mirror the sender's byte layout exactly. The layout is the same one
 * toc_corps_data decodes, so a change to one usually needs the same change in the other.
 */
using System.IO;

class toc_corps_create_corps : toc_base {

    public override string Typ{
        get { return "corps"; }
    }
    public override string Key{
        get { return "create_corps";}
    }
    public override string Name{
        get { return "toc_corps_create_corps";}
    }
    /// <summary>
    /// Shares the value 458753 with tos_corps_create_corps, the outgoing request of the same key.
    /// </summary>
    public override int Id{
        get { return 458753;}
    }

	/// <summary>
	/// Assigned only after the whole record has been read, so if the stream ends mid-record
	/// (BinaryReader throws EndOfStreamException) the field keeps whatever it held before.
	/// </summary>
	public p_corps_data_toc data;


    public override void Load(System.IO.BinaryReader br) {
        {
            p_corps_data_toc item = new p_corps_data_toc();
            // Int64 ids take 8 bytes and Int32 fields take 4, little-endian as BinaryReader reads
            // them; strings go through toc_base.LoadString.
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
                // The count is an unsigned 16-bit prefix, so a list holds 0 to 65535 entries; the
                // bytes 03 00 give 3. A count of 0 yields an empty array, never null.
                int ss = br.ReadUInt16();
                p_corps_member_toc[] smb = new p_corps_member_toc[ss];
                for (int s = 0; s < ss; s++) {
                    p_corps_member_toc item_s = new p_corps_member_toc();
                    // Each member record has 69 fixed bytes (one Int64, fifteen Int32, one
                    // Boolean) plus the name string that follows the id.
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
                    // ReadBoolean consumes a single byte; treating it as wider would shift
                    // vip_level, head_frame_id and every later record.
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
                    // Applicant records are 36 fixed bytes (one Int64, seven Int32) plus the name,
                    // in the same order toc_corps_notify_apply uses for its single applicant.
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

            // These six integers sit between the applicant list and the log list; moving them
            // would make the log count be read from the wrong bytes.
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
                    // Log records begin with icon before any string, then interleave three strings
                    // with five more Int32 values, 24 fixed bytes in all.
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
            // is_preparing is another one-byte Boolean placed among the trailing Int32 counters.
            item.is_preparing = br.ReadBoolean();
            item.rank = br.ReadInt32();
            item.total_member_count = br.ReadInt32();
            item.total_apply_count = br.ReadInt32();

            this.data = item;
        }

        // sid comes after the whole payload, so in a well-formed message it is the final four
        // bytes.
        this.sid = br.ReadUInt32();
    }
}
