/*
 * Builds the team applicant list request, Id 458808. Save writes corps_id as an 8-byte long and
 * page as a 4-byte int, then sid. It shares its Id with toc_corps_team_apply_list.
 */
using UnityEngine;
using System.Collections.Concurrent;
using System.IO;

class tos_corps_team_apply_list : tos_base
{
    public long corps_id ; 
    public int page ; 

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
            return "tos_corps_team_apply_list";
        }
    }
    public override int Id{
        get{
            return 458808;
        }
    }
    public override void Save(BinaryWriter bw){
        bw.Write(corps_id);
        bw.Write(page);
        bw.Write(sid);
    }
}
