/*
 * Builds the corps shop buy request, Id 458803. Save writes page_id, idx and mall_id as 4-byte
 * ints in that order, then sid. The toc_corps_shop_buy message with this Id carries only a sid.
 */
using UnityEngine;
using System.Collections.Concurrent;
using System.IO;

class tos_corps_shop_buy : tos_base
{
    public int page_id ; 
    public int idx ; 
    public int mall_id ; 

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
            return "tos_corps_shop_buy";
        }
    }
    public override int Id{
        get{
            return 458803;
        }
    }
    public override void Save(BinaryWriter bw){
        bw.Write(page_id);
        bw.Write(idx);
        bw.Write(mall_id);
        bw.Write(sid);
    }
}
