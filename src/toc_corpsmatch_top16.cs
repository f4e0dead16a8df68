/*
 * Decodes the top16 member list: a 16-bit count, then per member a 64-bit id and a name, then sid.
 */
using System.IO;
public class p_corpsmatch_member {
    public long id;
    public string name;
}
internal class toc_corpsmatch_top16 : toc_base {
    public p_corpsmatch_member[] members;
    public override string Typ { get { return  "corpsmatch"; } }
    public override string Key { get { return "top16"; } }
    public override string Name { get { return "toc_corpsmatch_top16"; } }
    public override int    Id { get { return 0x080013; } }
    public override void Load(BinaryReader br) {
        // The count comes from the stream as an unsigned 16-bit value, so nothing in Load limits
        // it to sixteen entries.
        var members_Count = br.ReadUInt16();
        var members_tmp = new p_corpsmatch_member[members_Count];
        for(var members_i = 0; members_i < members_Count; members_i += 1) {
            var members_tmp_tmp = new p_corpsmatch_member();
            members_tmp_tmp.id = br.ReadInt64();
            members_tmp_tmp.name = LoadString(br);
            members_tmp[members_i] = members_tmp_tmp;
        }
        members = members_tmp;
        sid = br.ReadUInt32();
    }
}
