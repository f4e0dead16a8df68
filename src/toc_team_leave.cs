/*
 * Team leave: the request sends a message string and then sid, and the response returns only a
 * 64-bit player_id and then sid.
 */
using System.IO;
internal class tos_team_leave : tos_base {
    public string msg;
    public override string Typ { get { return  "team"; } }
    public override string Key { get { return "leave"; } }
    public override string Name { get { return "tos_team_leave"; } }
    public override int    Id { get { return 0x0a000a; } }
    public override void Save(BinaryWriter bw) {
        SaveString(bw, msg);
        bw.Write(sid);
    }
}
internal class toc_team_leave : toc_base {
    public long player_id;
    public override string Typ { get { return  "team"; } }
    public override string Key { get { return "leave"; } }
    public override string Name { get { return "toc_team_leave"; } }
    public override int    Id { get { return 0x0a000a; } }
    public override void Load(BinaryReader br) {
        // No text comes back; the response payload is just player_id and sid, twelve bytes in all
        // with the 4-byte sid read here.
        player_id = br.ReadInt64();
        sid = br.ReadUInt32();
    }
}
