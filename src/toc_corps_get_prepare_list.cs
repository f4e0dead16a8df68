/*
 * Decodes a paged list of corps entries from a binary reply. Load reads three paging integers, a
 * 16-bit entry count, each entry's fields in fixed wire order, and lastly the trailing sid. Its
 * Typ, Key and Id 458805 match tos_corps_get_prepare_list, which sends the page number.
 */
using UnityEngine;
using System.Collections.Concurrent;
using System.IO;

class toc_corps_get_prepare_list : toc_base
{
    public int page ; 
    public int pages ; 
    public int start ; 
    public p_corps_info_toc[] list ; 

    public override string Typ{
        get{
            return "corps";
        }
    }
    public override string Key{
        get{
            return "get_prepare_list";
        }
    }
    public override string Name {
        get{
            return "toc_corps_get_prepare_list";
        }
    }
    public override int Id{
        get{
            return 458805;
        }
    }
    public override void Load(BinaryReader br){
        page = br.ReadInt32();
        pages = br.ReadInt32();
        start = br.ReadInt32();
        // The count is an unsigned 16-bit value, so the array holds 0 to 65535 entries; a count of
        // zero yields an empty array rather than null.
        var list_n = br.ReadUInt16();
        p_corps_info_toc[] list;
        list = new p_corps_info_toc[list_n];
        for(int i_list=0; i_list<list_n; i_list++ ) {
            var item = new p_corps_info_toc();
            // Reads must follow the wire order exactly: two 8-byte ids and two strings via
            // toc_base.LoadString, then ten 4-byte ints. Reordering any line shifts every later
            // field.
            item.corps_id = br.ReadInt64();
            item.corps_name = toc_base.LoadString(br);
            item.leader_id = br.ReadInt64();
            item.leader_name = toc_base.LoadString(br);
            item.member_cnt = br.ReadInt32();
            item.level = br.ReadInt32();
            item.max_member = br.ReadInt32();
            item.fighting = br.ReadInt32();
            item.enter_level = br.ReadInt32();
            item.logo_pannel = br.ReadInt32();
            item.logo_icon = br.ReadInt32();
            item.logo_color = br.ReadInt32();
            item.score = br.ReadInt32();
            item.rank = br.ReadInt32();
            list[i_list] = item;
        }
        // The field is set only after every entry has been read.
        this.list = list;
        this.sid = br.ReadUInt32();
    }
}
