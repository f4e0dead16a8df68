/*
 * Builds the team leader name request, Id 458806. Save writes player_id as an 8-byte long and then
 * sid. toc_corps_team_leader_name, with the same Id, carries one string.
 */
using UnityEngine;
using System.Collections.Concurrent;
using System.IO;

class tos_corps_team_leader_name : tos_base
{
    public long player_id ; 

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
            return "tos_corps_team_leader_name";
        }
    }
    public override int Id{
        get{
            return 458806;
        }
    }
    public override void Save(BinaryWriter bw){
        bw.Write(player_id);
        bw.Write(sid);
    }
}
