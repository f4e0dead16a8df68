/*
 * Decodes the corps match stage reply, a fixed six-byte body: one stage byte, one boolean byte,
 * then the 4-byte sid. Id 458810 pairs it with tos_corps_match_stage.
 */
using UnityEngine;
using System.Collections.Concurrent;
using System.IO;

class toc_corps_match_stage : toc_base
{
    public byte stage ; 
    public bool no_match ; 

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
            return "toc_corps_match_stage";
        }
    }
    public override int Id{
        get{
            return 458810;
        }
    }
    public override void Load(BinaryReader br){
        stage = br.ReadByte();
        no_match = br.ReadBoolean();
        this.sid = br.ReadUInt32();
    }
}
