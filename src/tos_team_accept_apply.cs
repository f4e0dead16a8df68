/*
 * Request-only accept_apply message that writes a 64-bit player_id and then sid, with no response
 * class of its own.
 */
using System.IO;
internal class tos_team_accept_apply : tos_base {
    public long player_id;
    public override string Typ { get { return  "team"; } }
    public override string Key { get { return "accept_apply"; } }
    public override string Name { get { return "tos_team_accept_apply"; } }
    public override int    Id { get { return 0x0a0007; } }
    public override void Save(BinaryWriter bw) {
        bw.Write(player_id);
        bw.Write(sid);
    }
}
