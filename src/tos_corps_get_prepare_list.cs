/*
 * Builds the corps prepare-list request, Id 458805. Save writes page as a 4-byte int and then the
 * inherited sid. It shares its Id with toc_corps_get_prepare_list, which decodes the paged list.
 */
using UnityEngine;
using System.Collections.Concurrent;
using System.IO;

class tos_corps_get_prepare_list : tos_base
{
    public int page ; 

    public override string Typ{
        get{
            return "corps";
        }
    }
    public override string Key{
        get{
            return "get_prepare_list";
        }
    }
    public override string Name {
        get{
            return "tos_corps_get_prepare_list";
        }
    }
    public override int Id{
        get{
            return 458805;
        }
    }
    public override void Save(BinaryWriter bw){
        bw.Write(page);
        bw.Write(sid);
    }
}
