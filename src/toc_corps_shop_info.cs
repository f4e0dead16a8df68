/*
 * Decodes a corps shop page reply. Load reads page_id and can_refresh_time, a 16-bit item count,
 * two 4-byte ints per p_corps_shop_item, then sid. Id 458802 pairs it with tos_corps_shop_info,
 * which sends page_id.
 */
using UnityEngine;
using System.Collections.Concurrent;
using System.IO;

public class p_corps_shop_item {
    public int mall_id ; 
    public int remain_time ; 
}

class toc_corps_shop_info : toc_base
{
    public int page_id ; 
    public int can_refresh_time ; 
    public p_corps_shop_item[] items ; 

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
            return "toc_corps_shop_info";
        }
    }
    public override int Id{
        get{
            return 458802;
        }
    }
    public override void Load(BinaryReader br){
        page_id = br.ReadInt32();
        can_refresh_time = br.ReadInt32();
        var items_n = br.ReadUInt16();
        p_corps_shop_item[] items;
        items = new p_corps_shop_item[items_n];
        // Items are fixed-size at 8 bytes each, so three items take 2 + 3 × 8 = 26 bytes after the
        // two header ints.
        for(int i_items=0; i_items<items_n; i_items++ ) {
            var item = new p_corps_shop_item();
            item.mall_id = br.ReadInt32();
            item.remain_time = br.ReadInt32();
            items[i_items] = item;
        }
        this.items = items;
        this.sid = br.ReadUInt32();
    }
}
