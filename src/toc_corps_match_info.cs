/*
 * Decodes the corps match summary reply. Load reads five 4-byte integers for player and corps
 * standing and the remaining rounds, then a 16-bit count of p_corps_match_rank entries, then the
 * trailing sid. Its Typ, Key and Id 458809 match tos_corps_match_info, whose request carries only
 * sid.
 */
using UnityEngine;
using System.Collections.Concurrent;
using System.IO;

/// <summary>
/// One entry of toc_corps_match_info's last_tops; its fields come on the wire in this order.
/// </summary>
public class p_corps_match_rank {
     public int rank ; 
     public string name ; 
     public int panel ; 
     public int icon ; 
     public int color ; 
}

class toc_corps_match_info : toc_base
{
    public int player_score ; 
    public int player_rank ; 
    public int corps_score ; 
    public int corps_rank ; 
    public int remain_rounds ; 
    public p_corps_match_rank[] last_tops ; 

    public override string Typ{
        get{
            return "corps";
        }
    }
    public override string Key{
        get{
            return "match_info";
        }
    }
    public override string Name {
        get{
            return "toc_corps_match_info";
        }
    }
    public override int Id{
        get{
            return 458809;
        }
    }
    public override void Load(BinaryReader br){
        player_score = br.ReadInt32();
        player_rank = br.ReadInt32();
        corps_score = br.ReadInt32();
        corps_rank = br.ReadInt32();
        remain_rounds = br.ReadInt32();
        // An unsigned 16-bit count of 0 gives an empty last_tops array, not null.
        var last_tops_n = br.ReadUInt16();
        p_corps_match_rank[] last_tops;
        last_tops = new p_corps_match_rank[last_tops_n];
        for(int i_last_tops=0; i_last_tops<last_tops_n; i_last_tops++ ) {
            var item = new p_corps_match_rank();
            // Each entry is rank, a string via toc_base.LoadString, then three 4-byte ints. The
            // string makes entry size vary, so entries cannot be located by a fixed stride.
            item.rank = br.ReadInt32();
            item.name = toc_base.LoadString(br);
            item.panel = br.ReadInt32();
            item.icon = br.ReadInt32();
            item.color = br.ReadInt32();
            last_tops[i_last_tops] = item;
        }
        this.last_tops = last_tops;
        this.sid = br.ReadUInt32();
    }
}
