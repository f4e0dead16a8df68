/*
 * Decodes one page of match history, three levels deep: each record holds a list of teams and each
 * team a list of roles, and every list has its own 16-bit count in front. Page data (game_type,
 * level, page, total_page) comes first and sid comes last. The nested loops read depth-first, so
 * all roles of one team are consumed before the next team starts, and all teams of one record
 * before the next record.
 */
using System.IO;
/// <summary>
/// One player entry inside a team of a history record; Load reads its fields in the same order they
/// are declared here.
/// </summary>
public class p_team_role {
    public long player_id;
    public int icon;
    public int level;
    public string name;
    public long corps_id;
    public string corps_name;
    public int honor;
    /// <summary>
    /// vip_level and head_frame_id are the last two role fields on the wire, each read as a 32-bit
    /// integer after honor.
    /// </summary>
    [global::졶.NORVINOSerialize(0, false)]
    public int vip_level;
    [global::졶.NORVINOSerialize(0, false)]
    public int head_frame_id;
}
internal class toc_record_history_list : toc_base {
    public string game_type;
    public int level;
    public int page;
    public int total_page;
    public p_record_history[] list;
    public override string Typ { get { return  "record"; } }
    public override string Key { get { return "history_list"; } }
    public override string Name { get { return "toc_record_history_list"; } }
    public override int    Id { get { return 0x090001; } }
    public override void Load(BinaryReader br) {
        game_type = LoadString(br);
        level = br.ReadInt32();
        page = br.ReadInt32();
        total_page = br.ReadInt32();
        // The record count follows total_page; a count of zero leaves list as an empty array, not
        // null.
        var list_Count = br.ReadUInt16();
        var list_tmp = new p_record_history[list_Count];
        for(var list_i = 0; list_i < list_Count; list_i += 1) {
            var list_tmp_tmp = new p_record_history();
            list_tmp_tmp.id = br.ReadInt64();
            list_tmp_tmp.win_camp = br.ReadInt32();
            list_tmp_tmp.schedule = br.ReadInt32();
            list_tmp_tmp.game_type = LoadString(br);
            list_tmp_tmp.map = br.ReadInt32();
            list_tmp_tmp.time = br.ReadInt32();
            list_tmp_tmp.watch_times = br.ReadInt32();
            // Each record's team count sits after watch_times, so the seven scalar fields above
            // must be read first.
            var list_tmp_tmp_teams_Count = br.ReadUInt16();
            var list_tmp_tmp_teams_tmp = new p_team_info[list_tmp_tmp_teams_Count];
            for(var list_tmp_tmp_teams_i = 0; list_tmp_tmp_teams_i < list_tmp_tmp_teams_Count; list_tmp_tmp_teams_i += 1) {
                var list_tmp_tmp_teams_tmp_tmp = new p_team_info();
                list_tmp_tmp_teams_tmp_tmp.name = LoadString(br);
                list_tmp_tmp_teams_tmp_tmp.corps_name = LoadString(br);
                list_tmp_tmp_teams_tmp_tmp.icon = br.ReadInt32();
                list_tmp_tmp_teams_tmp_tmp.logo_pannel = br.ReadInt32();
                list_tmp_tmp_teams_tmp_tmp.logo_icon = br.ReadInt32();
                list_tmp_tmp_teams_tmp_tmp.logo_color = br.ReadInt32();
                list_tmp_tmp_teams_tmp_tmp.camp = br.ReadInt32();
                list_tmp_tmp_teams_tmp_tmp.win = br.ReadInt32();
                list_tmp_tmp_teams_tmp_tmp.kill = br.ReadInt32();
                // The role count comes after the team's kill value; for example a record with 2
                // teams of 5 roles runs the inner loop 10 times before the next record's id is
                // read.
                var list_tmp_tmp_teams_tmp_tmp_roles_Count = br.ReadUInt16();
                var list_tmp_tmp_teams_tmp_tmp_roles_tmp = new p_team_role[list_tmp_tmp_teams_tmp_tmp_roles_Count];
                for(var list_tmp_tmp_teams_tmp_tmp_roles_i = 0; list_tmp_tmp_teams_tmp_tmp_roles_i < list_tmp_tmp_teams_tmp_tmp_roles_Count; list_tmp_tmp_teams_tmp_tmp_roles_i += 1) {
                    var list_tmp_tmp_teams_tmp_tmp_roles_tmp_tmp = new p_team_role();
                    list_tmp_tmp_teams_tmp_tmp_roles_tmp_tmp.player_id = br.ReadInt64();
                    list_tmp_tmp_teams_tmp_tmp_roles_tmp_tmp.icon = br.ReadInt32();
                    list_tmp_tmp_teams_tmp_tmp_roles_tmp_tmp.level = br.ReadInt32();
                    list_tmp_tmp_teams_tmp_tmp_roles_tmp_tmp.name = LoadString(br);
                    list_tmp_tmp_teams_tmp_tmp_roles_tmp_tmp.corps_id = br.ReadInt64();
                    list_tmp_tmp_teams_tmp_tmp_roles_tmp_tmp.corps_name = LoadString(br);
                    list_tmp_tmp_teams_tmp_tmp_roles_tmp_tmp.honor = br.ReadInt32();
                    list_tmp_tmp_teams_tmp_tmp_roles_tmp_tmp.vip_level = br.ReadInt32();
                    list_tmp_tmp_teams_tmp_tmp_roles_tmp_tmp.head_frame_id = br.ReadInt32();
                    list_tmp_tmp_teams_tmp_tmp_roles_tmp[list_tmp_tmp_teams_tmp_tmp_roles_i] = list_tmp_tmp_teams_tmp_tmp_roles_tmp_tmp;
                }
                // Roles are attached to the team only after the inner loop finishes, the same way
                // each outer level assigns its array after its own loop.
                list_tmp_tmp_teams_tmp_tmp.roles = list_tmp_tmp_teams_tmp_tmp_roles_tmp;
                list_tmp_tmp_teams_tmp[list_tmp_tmp_teams_i] = list_tmp_tmp_teams_tmp_tmp;
            }
            list_tmp_tmp.teams = list_tmp_tmp_teams_tmp;
            list_tmp[list_i] = list_tmp_tmp;
        }
        list = list_tmp;
        // sid follows the whole nested payload, so a wrong count at any inner level shifts this
        // read.
        sid = br.ReadUInt32();
    }
}
