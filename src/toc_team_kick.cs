/*
 * Team kick: the request sends a 64-bit player_id and the response returns a 32-bit team_id, each
 * followed by sid.
 */
using System.IO;
internal class tos_team_kick : tos_base {
    public long player_id;
    public override string Typ { get { return  "team"; } }
    public override string Key { get { return "kick"; } }
    public override string Name { get { return "tos_team_kick"; } }
    public override int    Id { get { return 0x0a0008; } }
    public override void Save(BinaryWriter bw) {
        // Request and response carry different payloads even though they share Typ, Key and Id: a
        // long goes out and an int comes back.
        bw.Write(player_id);
        bw.Write(sid);
    }
}
internal class toc_team_kick : toc_base {
    public int team_id;
    public override string Typ { get { return  "team"; } }
    public override string Key { get { return "kick"; } }
    public override string Name { get { return "toc_team_kick"; } }
    public override int    Id { get { return 0x0a0008; } }
    public override void Load(BinaryReader br) {
        team_id = br.ReadInt32();
        sid = br.ReadUInt32();
    }
}
