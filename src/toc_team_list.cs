/*
 * Team list paging: the request sends the page number it wants, and the response returns page,
 * total_page and a 16-bit counted array of team summaries, then sid.
 */
using System.IO;
internal class tos_team_list : tos_base {
    public int page;
    public override string Typ { get { return  "team"; } }
    public override string Key { get { return "list"; } }
    public override string Name { get { return "tos_team_list"; } }
    public override int    Id { get { return 0x0a0010; } }
    public override void Save(BinaryWriter bw) {
        bw.Write(page);
        bw.Write(sid);
    }
}
internal class toc_team_list : toc_base {
    public int page;
    public int total_page;
    /// <summary>
    /// Nested summary type used only by this response; it is a public nested class, so outside code
    /// names it toc_team_list.p_team.
    /// </summary>
    public class p_team {
        public int team_id;
        public string team_name;
        public string leader_name;
        public int leader_icon;
        /// <summary>
        /// cnt and verify_join are single bytes on the wire, read with ReadByte, so each holds 0 to
        /// 255.
        /// </summary>
        public byte cnt;
        public byte verify_join;
        public int verify_range;
        /// <summary>
        /// create_time is a 32-bit integer read last in each team entry, after verify_range.
        /// </summary>
        public int create_time;
    }
    public p_team[] teams;
    public override string Typ { get { return  "team"; } }
    public override string Key { get { return "list"; } }
    public override string Name { get { return "toc_team_list"; } }
    public override int    Id { get { return 0x0a0010; } }
    public override void Load(BinaryReader br) {
        page = br.ReadInt32();
        total_page = br.ReadInt32();
        var teams_Count = br.ReadUInt16();
        var teams_tmp = new p_team[teams_Count];
        for(var teams_i = 0; teams_i < teams_Count; teams_i += 1) {
            var teams_tmp_tmp = new p_team();
            teams_tmp_tmp.team_id = br.ReadInt32();
            teams_tmp_tmp.team_name = LoadString(br);
            teams_tmp_tmp.leader_name = LoadString(br);
            teams_tmp_tmp.leader_icon = br.ReadInt32();
            teams_tmp_tmp.cnt = br.ReadByte();
            teams_tmp_tmp.verify_join = br.ReadByte();
            teams_tmp_tmp.verify_range = br.ReadInt32();
            teams_tmp_tmp.create_time = br.ReadInt32();
            teams_tmp[teams_i] = teams_tmp_tmp;
        }
        teams = teams_tmp;
        sid = br.ReadUInt32();
    }
}
