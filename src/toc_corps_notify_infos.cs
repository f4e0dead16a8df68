/*
 * Decodes a count-prefixed list of key/value notifications, each holding a key, a string value and
 * an integer value, then reads the inherited sid.
 */
using System.IO;

class toc_corps_notify_infos : toc_base {

    public override string Typ{
        get { return "corps"; }
    }
    public override string Key{
        get { return "notify_infos";}
    }
    public override string Name{
        get { return "toc_corps_notify_infos";}
    }
    public override int Id{
        get { return 458772;}
    }

	public notify_info[] list;

	public class notify_info {
		public string key;
		public string str_val;
		public int int_val;
	}


    public override void Load(System.IO.BinaryReader br) {
        {
            // A 16-bit count; for example 02 00 means two entries, each two LoadString calls
            // followed by 4 bytes for int_val.
            int ss = br.ReadUInt16();
            notify_info[] smb = new notify_info[ss];
            for (int s = 0; s < ss; s++) {
                notify_info item_s = new notify_info();
                item_s.key = toc_base.LoadString(br);
                item_s.str_val = toc_base.LoadString(br);
                item_s.int_val = br.ReadInt32();
                smb[s] = item_s;
            }
            this.list = smb;
        }


        this.sid = br.ReadUInt32();
    }
}
