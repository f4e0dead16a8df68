/*
 * Decodes the team leader name reply, Id 458806, which matches tos_corps_team_leader_name, the
 * request that sends a player id. Load reads one string via toc_base.LoadString and then sid.
 */
using UnityEngine;
using System.Collections.Concurrent;
using System.IO;

class toc_corps_team_leader_name : toc_base
{
    public string name ; 

    public override string Typ{
        get{
            return "corps";
        }
    }
    public override string Key{
        get{
            return "team_leader_name";
        }
    }
    public override string Name {
        get{
            return "toc_corps_team_leader_name";
        }
    }
    public override int Id{
        get{
            return 458806;
        }
    }
    public override void Load(BinaryReader br){
        name = toc_base.LoadString(br);
        this.sid = br.ReadUInt32();
    }
}
