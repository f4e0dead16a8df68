/*
 * Decodes one page of a corps team's applicants. Load reads page, start and count as 4-byte ints,
 * a 16-bit entry count, each p_corps_apply_toc in fixed order, then sid. Id 458808 pairs it with
 * tos_corps_team_apply_list, which sends a corps id and page.
 */
using UnityEngine;
using System.Collections.Concurrent;
using System.IO;

class toc_corps_team_apply_list : toc_base
{
    public int page ; 
    public int start ; 
    public int count ; 
    public p_corps_apply_toc[] list ; 

    public override string Typ{
        get{
            return "corps";
        }
    }
    public override string Key{
        get{
            return "team_apply_list";
        }
    }
    public override string Name {
        get{
            return "toc_corps_team_apply_list";
        }
    }
    public override int Id{
        get{
            return 458808;
        }
    }
    public override void Load(BinaryReader br){
        page = br.ReadInt32();
        start = br.ReadInt32();
        count = br.ReadInt32();
        // The array length comes from this 16-bit prefix, not from the count field read just
        // before it.
        var list_n = br.ReadUInt16();
        p_corps_apply_toc[] list;
        list = new p_corps_apply_toc[list_n];
        for(int i_list=0; i_list<list_n; i_list++ ) {
            var item = new p_corps_apply_toc();
            // Entry layout: an 8-byte id, a string, then seven 4-byte ints.
            item.id = br.ReadInt64();
            item.name = toc_base.LoadString(br);
            item.icon = br.ReadInt32();
            item.level = br.ReadInt32();
            item.logout_time = br.ReadInt32();
            item.qualifying_win = br.ReadInt32();
            item.handle = br.ReadInt32();
            item.vip_level = br.ReadInt32();
            item.head_frame_id = br.ReadInt32();
            list[i_list] = item;
        }
        this.list = list;
        this.sid = br.ReadUInt32();
    }
}
