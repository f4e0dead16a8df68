/*
 * Decodes a team state update carrying a 32-bit state value and the 64-bit leader id, then sid.
 */
using System.IO;
internal class toc_team_state : toc_base {
    public int state;
    public long leader;
    public override string Typ { get { return  "team"; } }
    public override string Key { get { return "state"; } }
    public override string Name { get { return "toc_team_state"; } }
    public override int    Id { get { return 0x0a0002; } }
    public override void Load(BinaryReader br) {
        state = br.ReadInt32();
        leader = br.ReadInt64();
        sid = br.ReadUInt32();
    }
}
