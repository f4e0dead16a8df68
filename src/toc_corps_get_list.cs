/*
 * Decodes a page of corps summaries: four paging integers, then a count-prefixed list of
 * p_corps_info_toc entries, then the inherited sid. Fields are read in exactly this order.
 */
using System.IO;

class toc_corps_get_list : toc_base {

    public override string Typ{
        get { return "corps"; }
    }
    public override string Key{
        get { return "get_list";}
    }
    public override string Name{
        get { return "toc_corps_get_list";}
    }
    public override int Id{
        get { return 458757;}
    }

	public int type;
	public int page;
	public int pages;
	public int start;
	public p_corps_info_toc[] list;


    public override void Load(System.IO.BinaryReader br) {
        // These four are assigned before the list is read, so if the stream ends inside the list
        // they hold the new values while list keeps its old one.
        this.type = br.ReadInt32();
        this.page = br.ReadInt32();
        this.pages = br.ReadInt32();
        this.start = br.ReadInt32();
        {
            // Unsigned 16-bit count, 0 to 65535 entries; zero gives an empty array.
            int ss = br.ReadUInt16();
            p_corps_info_toc[] smb = new p_corps_info_toc[ss];
            for (int s = 0; s < ss; s++) {
                p_corps_info_toc item_s = new p_corps_info_toc();
                // Each entry is 56 fixed bytes (two Int64, ten Int32) plus corps_name and
                // leader_name, each read right after its id.
                item_s.corps_id = br.ReadInt64();
                item_s.corps_name = toc_base.LoadString(br);
                item_s.leader_id = br.ReadInt64();
                item_s.leader_name = toc_base.LoadString(br);
                item_s.member_cnt = br.ReadInt32();
                item_s.level = br.ReadInt32();
                item_s.max_member = br.ReadInt32();
                item_s.fighting = br.ReadInt32();
                item_s.enter_level = br.ReadInt32();
                item_s.logo_pannel = br.ReadInt32();
                item_s.logo_icon = br.ReadInt32();
                item_s.logo_color = br.ReadInt32();
                item_s.score = br.ReadInt32();
                item_s.rank = br.ReadInt32();
                smb[s] = item_s;
            }
            this.list = smb;
        }


        this.sid = br.ReadUInt32();
    }
}
