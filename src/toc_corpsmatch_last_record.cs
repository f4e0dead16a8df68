/*
 * Decodes past corps match records as a two-level list. Load reads a 16-bit record count, and for
 * each record a 4-byte day, a 16-bit team count and that many p_corpsmatch_team entries. It reads
 * sid once at the end. Id 524303 falls under Typ corpsmatch.
 */
using UnityEngine;
using System.Collections.Concurrent;
using System.IO;

public class p_corpsmatch_team {
    public int icon ; 
    public string name ; 
    public int pos ; 
}

public class p_corpsmatch_view {
    public int day ; 
    public p_corpsmatch_team[] teams ; 
}

class toc_corpsmatch_last_record : toc_base
{
    public p_corpsmatch_view[] records ; 

    public override string Typ{
        get{
            return "corpsmatch";
        }
    }
    public override string Key{
        get{
            return "last_record";
        }
    }
    public override string Name {
        get{
            return "toc_corpsmatch_last_record";
        }
    }
    public override int Id{
        get{
            return 524303;
        }
    }
    public override void Load(BinaryReader br){
        var records_n = br.ReadUInt16();
        p_corpsmatch_view[] records;
        records = new p_corpsmatch_view[records_n];
        for(int i_records=0; i_records<records_n; i_records++ ) {
            var item = new p_corpsmatch_view();
            item.day = br.ReadInt32();
            // Each record carries its own team count, so records differ in length. For example,
            // with 2 records of 3 and 0 teams, the reader walks day, count, three teams, day,
            // count.
            var item_teams_n = br.ReadUInt16();
            p_corpsmatch_team[] item_teams;
            item_teams = new p_corpsmatch_team[item_teams_n];
            for(int i_item_teams=0; i_item_teams<item_teams_n; i_item_teams++ ) {
                var item_teams_item = new p_corpsmatch_team();
                item_teams_item.icon = br.ReadInt32();
                item_teams_item.name = toc_base.LoadString(br);
                item_teams_item.pos = br.ReadInt32();
                item_teams[i_item_teams] = item_teams_item;
            }
            // An inner count of zero still assigns an empty array, so teams is not null after
            // Load.
            item.teams = item_teams;
            records[i_records] = item;
        }
        this.records = records;
        this.sid = br.ReadUInt32();
    }
}
