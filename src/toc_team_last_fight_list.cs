/*
 * Fetches the last-fight player list: the request carries nothing but sid, and the response
 * decodes a 16-bit count of p_team_player_info records followed by sid.
 */
using System.IO;
internal class tos_team_last_fight_list : tos_base {
    public override string Typ { get { return  "team"; } }
    public override string Key { get { return "last_fight_list"; } }
    public override string Name { get { return "tos_team_last_fight_list"; } }
    public override int    Id { get { return 0x0a000b; } }
    public override void Save(BinaryWriter bw) {
        // With no fields, sid is the entire request payload.
        bw.Write(sid);
    }
}
internal class toc_team_last_fight_list : toc_base {
    public p_team_player_info[] list;
    public override string Typ { get { return  "team"; } }
    public override string Key { get { return "last_fight_list"; } }
    public override string Name { get { return "toc_team_last_fight_list"; } }
    public override int    Id { get { return 0x0a000b; } }
    public override void Load(BinaryReader br) {
        // Each record is read with the same thirteen-field sequence that toc_team_info uses, so a
        // change to p_team_player_info's wire layout must be repeated here.
        var list_Count = br.ReadUInt16();
        var list_tmp = new p_team_player_info[list_Count];
        for(var list_i = 0; list_i < list_Count; list_i += 1) {
            var list_tmp_tmp = new p_team_player_info();
            list_tmp_tmp.id = br.ReadInt64();
            list_tmp_tmp.name = LoadString(br);
            list_tmp_tmp.sex = br.ReadInt32();
            list_tmp_tmp.icon = br.ReadInt32();
            list_tmp_tmp.online = br.ReadBoolean();
            list_tmp_tmp.fight = br.ReadBoolean();
            list_tmp_tmp.level = br.ReadInt32();
            list_tmp_tmp.honor = br.ReadInt32();
            list_tmp_tmp.nick_name = LoadString(br);
            list_tmp_tmp.credit = br.ReadInt32();
            list_tmp_tmp.total_credit = br.ReadInt32();
            list_tmp_tmp.vip_level = br.ReadInt32();
            list_tmp_tmp.head_frame_id = br.ReadInt32();
            list_tmp[list_i] = list_tmp_tmp;
        }
        // list is assigned only after all records are decoded; a count of zero gives a zero-length
        // array.
        list = list_tmp;
        sid = br.ReadUInt32();
    }
}
