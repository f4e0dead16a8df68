/*
 * Request-only assign message that writes a 64-bit player_id and then sid, the same layout as
 * accept_apply but with its own Id.
 */
using System.IO;
internal class tos_team_assign : tos_base {
    public long player_id;
    public override string Typ { get { return  "team"; } }
    public override string Key { get { return "assign"; } }
    public override string Name { get { return "tos_team_assign"; } }
    public override int    Id { get { return 0x0a000c; } }
    public override void Save(BinaryWriter bw) {
        bw.Write(player_id);
        bw.Write(sid);
    }
}
