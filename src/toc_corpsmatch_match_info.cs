/*
 * Decodes the corps match pairing reply, Id 524300. Load reads two 8-byte ids, a 16-bit count of
 * 4-byte mode values, then sid.
 */
using UnityEngine;
using System.Collections.Concurrent;
using System.IO;

class toc_corpsmatch_match_info : toc_base
{
    public long my_id ; 
    public long other_id ; 
    public int[] mode ; 

    public override string Typ{
        get{
            return "corpsmatch";
        }
    }
    public override string Key{
        get{
            return "match_info";
        }
    }
    public override string Name {
        get{
            return "toc_corpsmatch_match_info";
        }
    }
    public override int Id{
        get{
            return 524300;
        }
    }
    public override void Load(BinaryReader br){
        my_id = br.ReadInt64();
        other_id = br.ReadInt64();
        // A count of 2 means 2 + 2 × 4 = 10 bytes for mode before the 4-byte sid.
        var mode_n = br.ReadUInt16();
        int[] mode;
        mode = new int[mode_n];
        for(int i_mode=0; i_mode<mode_n; i_mode++ ) {
            mode[i_mode] = br.ReadInt32();
        }
        this.mode = mode;
        this.sid = br.ReadUInt32();
    }
}
