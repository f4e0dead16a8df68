/*
 * Decodes a corps-match result: a 16-bit count of teams, each with a name and three 32-bit values
 * (icon, panel, color), followed by sid.
 */
using System.IO;
/// <summary>
/// Plain holder filled field by field by toc_corpsmatch_result.Load; it carries no read or write
/// logic of its own.
/// </summary>
public class p_corpsmatch_resultteam {
    public string name;
    public int icon;
    public int panel;
    public int color;
}
internal class toc_corpsmatch_result : toc_base {
    public p_corpsmatch_resultteam[] team;
    public override string Typ { get { return  "corpsmatch"; } }
    public override string Key { get { return "result"; } }
    public override string Name { get { return "toc_corpsmatch_result"; } }
    public override int    Id { get { return 0x080011; } }
    public override void Load(BinaryReader br) {
        var team_Count = br.ReadUInt16();
        var team_tmp = new p_corpsmatch_resultteam[team_Count];
        for(var team_i = 0; team_i < team_Count; team_i += 1) {
            var team_tmp_tmp = new p_corpsmatch_resultteam();
            // Each team record is read as string, int, int, int, so changing this order shifts
            // every later record and the final sid read.
            team_tmp_tmp.name = LoadString(br);
            team_tmp_tmp.icon = br.ReadInt32();
            team_tmp_tmp.panel = br.ReadInt32();
            team_tmp_tmp.color = br.ReadInt32();
            team_tmp[team_i] = team_tmp_tmp;
        }
        team = team_tmp;
        sid = br.ReadUInt32();
    }
}
