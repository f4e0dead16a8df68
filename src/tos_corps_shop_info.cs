/*
 * Builds the corps shop page request, Id 458802. Save writes page_id as a 4-byte int, then sid.
 * toc_corps_shop_info, with the same Id, lists a page's items and refresh value.
 */
using UnityEngine;
using System.Collections.Concurrent;
using System.IO;

class tos_corps_shop_info : tos_base
{
    public int page_id ; 

    public override string Typ{
        get{
            return "corps";
        }
    }
    public override string Key{
        get{
            return "shop_info";
        }
    }
    public override string Name {
        get{
            return "tos_corps_shop_info";
        }
    }
    public override int Id{
        get{
            return 458802;
        }
    }
    public override void Save(BinaryWriter bw){
        bw.Write(page_id);
        bw.Write(sid);
    }
}
