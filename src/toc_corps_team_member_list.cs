/*
 * Decodes one page of a corps team's member list. Load reads page, start and count, a 16-bit entry
 * count, each p_corps_member_toc in fixed wire order, then sid. Id 458807 pairs it with
 * tos_corps_team_member_list.
 */
using UnityEngine;
using System.Collections.Concurrent;
using System.IO;

class toc_corps_team_member_list : toc_base
{
    public int page ; 
    public int start ; 
    public int count ; 
    public p_corps_member_toc[] list ; 

    public override string Typ{
        get{
            return "corps";
        }
    }
    public override string Key{
        get{
            return "team_member_list";
        }
    }
    public override string Name {
        get{
            return "toc_corps_team_member_list";
        }
    }
    public override int Id{
        get{
            return 458807;
        }
    }
    public override void Load(BinaryReader br){
        page = br.ReadInt32();
        start = br.ReadInt32();
        count = br.ReadInt32();
        // The array is sized from this unsigned 16-bit prefix (0 to 65535), independent of the
        // count field.
        var list_n = br.ReadUInt16();
        p_corps_member_toc[] list;
        list = new p_corps_member_toc[list_n];
        for(int i_list=0; i_list<list_n; i_list++ ) {
            var item = new p_corps_member_toc();
            // Entry layout: an 8-byte id, a string, thirteen 4-byte ints, one boolean byte, then
            // two more 4-byte ints.
            item.id = br.ReadInt64();
            item.name = toc_base.LoadString(br);
            item.icon = br.ReadInt32();
            item.level = br.ReadInt32();
            item.logout_time = br.ReadInt32();
            item.qualifying_win = br.ReadInt32();
            item.member_type = br.ReadInt32();
            item.fighting = br.ReadInt32();
            item.week_fighting = br.ReadInt32();
            item.handle = br.ReadInt32();
            item.sex = br.ReadInt32();
            item.hero_type = br.ReadInt32();
            item.honor = br.ReadInt32();
            item.score = br.ReadInt32();
            item.corps_team_id = br.ReadInt32();
            // This single byte sits between ints. Reading it as an int would shift vip_level and
            // every later field by three bytes.
            item.fight = br.ReadBoolean();
            item.vip_level = br.ReadInt32();
            item.head_frame_id = br.ReadInt32();
            list[i_list] = item;
        }
        this.list = list;
        this.sid = br.ReadUInt32();
    }
}
