/*
 * Request for the corps match stage, Id 458810, with no fields of its own. Save writes only sid,
 * and toc_corps_match_stage shares the same Id.
 */
using UnityEngine;
using System.Collections.Concurrent;
using System.IO;

class tos_corps_match_stage : tos_base
{

    public override string Typ{
        get{
            return "corps";
        }
    }
    public override string Key{
        get{
            return "match_stage";
        }
    }
    public override string Name {
        get{
            return "tos_corps_match_stage";
        }
    }
    public override int Id{
        get{
            return 458810;
        }
    }
    public override void Save(BinaryWriter bw){
        bw.Write(sid);
    }
}
