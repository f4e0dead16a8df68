/*
 * Builds the corps shop refresh request, Id 458804. Save writes page_id and times as 4-byte ints,
 * then sid. toc_corps_shop_refresh, with the same Id, carries only a sid.
 */
using UnityEngine;
using System.Collections.Concurrent;
using System.IO;

class tos_corps_shop_refresh : tos_base
{
    public int page_id ; 
    public int times ; 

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
            return "tos_corps_shop_refresh";
        }
    }
    public override int Id{
        get{
            return 458804;
        }
    }
    public override void Save(BinaryWriter bw){
        bw.Write(page_id);
        bw.Write(times);
        bw.Write(sid);
    }
}
