/*
 * Decodes a reply with an empty body that shares Id 458803 with tos_corps_shop_buy. Load reads
 * just the 4-byte sid, so the message carries nothing beyond its Id and sid.
 */
using UnityEngine;
using System.Collections.Concurrent;
using System.IO;

class toc_corps_shop_buy : toc_base
{

    public override string Typ{
        get{
            return "corps";
        }
    }
    public override string Key{
        get{
            return "shop_buy";
        }
    }
    public override string Name {
        get{
            return "toc_corps_shop_buy";
        }
    }
    public override int Id{
        get{
            return 458803;
        }
    }
    public override void Load(BinaryReader br){
        this.sid = br.ReadUInt32();
    }
}
