/*
 * Request-only accept_invite message that writes a 32-bit team_id and then sid, unlike
 * accept_apply, which carries a 64-bit player id.
 */
using System.IO;
internal class tos_team_accept_invite : tos_base {
    public int team_id;
    public override string Typ { get { return  "team"; } }
    public override string Key { get { return "accept_invite"; } }
    public override string Name { get { return "tos_team_accept_invite"; } }
    public override int    Id { get { return 0x0a0005; } }
    public override void Save(BinaryWriter bw) {
        bw.Write(team_id);
        bw.Write(sid);
    }
}
