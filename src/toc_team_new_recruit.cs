/*
 * Team recruit notice: the request sends a words value and then sid, and the response decodes one
 * p_recruit (team id, name, icon, words) and then sid.
 */
using System.IO;
/// <summary>
/// p_recruit is also the element type of toc_team_recruit_list, which reads its four fields in the
/// same order.
/// </summary>
public class p_recruit {
    public int team_id;
    public string name;
    public int icon;
    public int words;
}
internal class tos_team_new_recruit : tos_base {
    public int words;
    public override string Typ { get { return  "team"; } }
    public override string Key { get { return "new_recruit"; } }
    public override string Name { get { return "tos_team_new_recruit"; } }
    public override int    Id { get { return 0x0a0011; } }
    public override void Save(BinaryWriter bw) {
        // words is written as a 32-bit integer, matching the ReadInt32 used for p_recruit.words.
        bw.Write(words);
        bw.Write(sid);
    }
}
internal class toc_team_new_recruit : toc_base {
    public p_recruit recruit;
    public override string Typ { get { return  "team"; } }
    public override string Key { get { return "new_recruit"; } }
    public override string Name { get { return "toc_team_new_recruit"; } }
    public override int    Id { get { return 0x0a0011; } }
    public override void Load(BinaryReader br) {
        var recruit_tmp = new p_recruit();
        recruit_tmp.team_id = br.ReadInt32();
        recruit_tmp.name = LoadString(br);
        recruit_tmp.icon = br.ReadInt32();
        recruit_tmp.words = br.ReadInt32();
        recruit = recruit_tmp;
        sid = br.ReadUInt32();
    }
}
