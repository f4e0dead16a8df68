/*
 * Request-only leave_hall message whose whole payload is sid, the same layout as enter_hall but
 * with its own Id.
 */
using System.IO;
internal class tos_team_leave_hall : tos_base {
    public override string Typ { get { return  "team"; } }
    public override string Key { get { return "leave_hall"; } }
    public override string Name { get { return "tos_team_leave_hall"; } }
    public override int    Id { get { return 0x0a000f; } }
    public override void Save(BinaryWriter bw) {
        bw.Write(sid);
    }
}
