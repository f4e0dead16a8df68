/*
 * Requests the recruit list with a payload of just sid, and decodes the response as a 16-bit count
 * of p_recruit entries followed by sid.
 */
using System.IO;
internal class tos_team_recruit_list : tos_base {
    public override string Typ { get { return  "team"; } }
    public override string Key { get { return "recruit_list"; } }
    public override string Name { get { return "tos_team_recruit_list"; } }
    public override int    Id { get { return 0x0a0012; } }
    public override void Save(BinaryWriter bw) {
        bw.Write(sid);
    }
}
internal class toc_team_recruit_list : toc_base {
    public p_recruit[] recruits;
    public override string Typ { get { return  "team"; } }
    public override string Key { get { return "recruit_list"; } }
    public override string Name { get { return "toc_team_recruit_list"; } }
    public override int    Id { get { return 0x0a0012; } }
    public override void Load(BinaryReader br) {
        // At most 65535 entries can arrive; a count of 0 produces an empty array rather than null.
        var recruits_Count = br.ReadUInt16();
        var recruits_tmp = new p_recruit[recruits_Count];
        for(var recruits_i = 0; recruits_i < recruits_Count; recruits_i += 1) {
            var recruits_tmp_tmp = new p_recruit();
            // Each entry is read as team_id, name, icon, words, the same order
            // toc_team_new_recruit uses for its single p_recruit.
            recruits_tmp_tmp.team_id = br.ReadInt32();
            recruits_tmp_tmp.name = LoadString(br);
            recruits_tmp_tmp.icon = br.ReadInt32();
            recruits_tmp_tmp.words = br.ReadInt32();
            recruits_tmp[recruits_i] = recruits_tmp_tmp;
        }
        recruits = recruits_tmp;
        sid = br.ReadUInt32();
    }
}
