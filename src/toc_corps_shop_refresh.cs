/*
 * Decodes a reply with an empty body that shares Id 458804 with tos_corps_shop_refresh. Load reads
 * only the 4-byte sid, so the message carries no data beyond its Id and sid.
 */
using UnityEngine;
using System.Collections.Concurrent;
using System.IO;

class toc_corps_shop_refresh : toc_base
{

    public override string Typ{
        get{
            return "corps";
        }
    }
    public override string Key{
        get{
            return "shop_refresh";
        }
    }
    public override string Name {
        get{
            return "toc_corps_shop_refresh";
        }
    }
    public override int Id{
        get{
            return 458804;
        }
    }
    public override void Load(BinaryReader br){
        this.sid = br.ReadUInt32();
    }
}
