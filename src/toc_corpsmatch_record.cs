/*
 * Decodes a list of corps match result rows, Id 524302. Load reads a 16-bit count, then for each
 * p_corpsmatch_record a string followed by three 4-byte ints, and finally sid.
 */
using UnityEngine;
using System.Collections.Concurrent;
using System.IO;

public class p_corpsmatch_record {
    public string name ; 
    public int win ; 
    public int day ; 
    public int icon ; 
}

class toc_corpsmatch_record : toc_base
{
    public p_corpsmatch_record[] records ; 

    public override string Typ{
        get{
            return "corpsmatch";
        }
    }
    public override string Key{
        get{
            return "record";
        }
    }
    public override string Name {
        get{
            return "toc_corpsmatch_record";
        }
    }
    public override int Id{
        get{
            return 524302;
        }
    }
    public override void Load(BinaryReader br){
        var records_n = br.ReadUInt16();
        p_corpsmatch_record[] records;
        records = new p_corpsmatch_record[records_n];
        for(int i_records=0; i_records<records_n; i_records++ ) {
            var item = new p_corpsmatch_record();
            // Here the string leads each entry, ahead of win, day and icon, unlike
            // p_corpsmatch_team where an int comes first. The reads must keep this order.
            item.name = toc_base.LoadString(br);
            item.win = br.ReadInt32();
            item.day = br.ReadInt32();
            item.icon = br.ReadInt32();
            records[i_records] = item;
        }
        this.records = records;
        this.sid = br.ReadUInt32();
    }
}
