/*
 * Team creation: the request sends name, the open flag, the verify_join byte, the verify_range int
 * and the type byte, then sid; the response returns only team_id and sid.
 */
using System.IO;
internal class tos_team_create : tos_base {
    public string name;
    public bool open;
    public byte verify_join;
    public int verify_range;
    public byte type;
    public override string Typ { get { return  "team"; } }
    public override string Key { get { return "create"; } }
    public override string Name { get { return "tos_team_create"; } }
    public override int    Id { get { return 0x0a0003; } }
    public override void Save(BinaryWriter bw) {
        SaveString(bw, name);
        // bool and byte values each take one byte on the wire while verify_range takes four, so
        // the field types fix the byte layout.
        bw.Write(open);
        bw.Write(verify_join);
        bw.Write(verify_range);
        bw.Write(type);
        bw.Write(sid);
    }
}
internal class toc_team_create : toc_base {
    public int team_id;
    public override string Typ { get { return  "team"; } }
    public override string Key { get { return "create"; } }
    public override string Name { get { return "toc_team_create"; } }
    public override int    Id { get { return 0x0a0003; } }
    public override void Load(BinaryReader br) {
        team_id = br.ReadInt32();
        sid = br.ReadUInt32();
    }
}
