/*
 * Decodes a count-prefixed list of corps log entries and then the inherited sid. Each entry has
 * the same layout as the log list inside toc_corps_data.
 */
using System.IO;

class toc_corps_notify_logs : toc_base {

    public override string Typ{
        get { return "corps"; }
    }
    public override string Key{
        get { return "notify_logs";}
    }
    public override string Name{
        get { return "toc_corps_notify_logs";}
    }
    public override int Id{
        get { return 458773;}
    }

	public p_corps_log_toc[] list;


    public override void Load(System.IO.BinaryReader br) {
        {
            // 0 to 65535 entries; a zero count yields an empty array.
            int ss = br.ReadUInt16();
            p_corps_log_toc[] smb = new p_corps_log_toc[ss];
            for (int s = 0; s < ss; s++) {
                p_corps_log_toc item_s = new p_corps_log_toc();
                // Per entry: icon, log_type, opr_name, opr_type, mbr_name, log_time, param,
                // vip_level, head_frame_id; the three strings break up the run of integers, so
                // their positions matter.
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
            this.list = smb;
        }


        this.sid = br.ReadUInt32();
    }
}
