/*
 * Request-only enter_hall message whose whole payload is sid.
 */
using System.IO;
internal class tos_team_enter_hall : tos_base {
    public override string Typ { get { return  "team"; } }
    public override string Key { get { return "enter_hall"; } }
    public override string Name { get { return "tos_team_enter_hall"; } }
    public override int    Id { get { return 0x0a000e; } }
    public override void Save(BinaryWriter bw) {
        bw.Write(sid);
    }
}
