/*
 * Decodes a notification holding a type string and one applicant record, followed by the inherited
 * sid. The applicant fields are read in the same order as the applicant lists in the corps data
 * messages.
 */
using System.IO;

class toc_corps_notify_apply : toc_base {

    public override string Typ{
        get { return "corps"; }
    }
    public override string Key{
        get { return "notify_apply";}
    }
    public override string Name{
        get { return "toc_corps_notify_apply";}
    }
    public override int Id{
        get { return 458770;}
    }

	public string type;
	public p_corps_apply_toc apply;


    public override void Load(System.IO.BinaryReader br) {
        this.type = toc_base.LoadString(br);
        {
            // No count prefix here: exactly one applicant follows the type string, so the record
            // is read once, not in a loop.
            p_corps_apply_toc item = new p_corps_apply_toc();
            item.id = br.ReadInt64();
            item.name = toc_base.LoadString(br);
            item.icon = br.ReadInt32();
            item.level = br.ReadInt32();
            item.logout_time = br.ReadInt32();
            item.qualifying_win = br.ReadInt32();
            item.handle = br.ReadInt32();
            item.vip_level = br.ReadInt32();
            item.head_frame_id = br.ReadInt32();

            this.apply = item;
        }

        this.sid = br.ReadUInt32();
    }
}
