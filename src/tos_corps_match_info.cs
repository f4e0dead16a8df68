/*
 * Request for the corps match summary, Id 458809, with no fields of its own. Save writes only sid,
 * and toc_corps_match_info shares the same Id.
 */
using UnityEngine;
using System.Collections.Concurrent;
using System.IO;

class tos_corps_match_info : tos_base
{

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
            return "tos_corps_match_info";
        }
    }
    public override int Id{
        get{
            return 458809;
        }
    }
    public override void Save(BinaryWriter bw){
        bw.Write(sid);
    }
}
