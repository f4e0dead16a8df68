/*
 * Team invitation: the request sends a counted list of 64-bit player ids plus invite_type and sid,
 * and the response decodes a team_id, one player's p_team_player_info, invite_type and sid.
 */
using System.IO;
internal class tos_team_invite : tos_base {
    public long[] player_id_list;
    public int invite_type;
    public override string Typ { get { return  "team"; } }
    public override string Key { get { return "invite"; } }
    public override string Name { get { return "tos_team_invite"; } }
    public override int    Id { get { return 0x0a0004; } }
    public override void Save(BinaryWriter bw) {
        // Both the null check and the length check are passed to Assert before any bytes of the
        // list are written.
        Assert(player_id_list != null, "null value: this.player_id_list", null);
        var player_id_list_length = player_id_list.Length;
        // The limit 0x7fff (32767) keeps the length inside the ushort cast below; for example 3
        // ids write a 2-byte count, then 24 bytes of ids, then the 4-byte invite_type.
        Assert(player_id_list_length <= 0x7fff, "this.player_id_list length out of range:", player_id_list_length);
        bw.Write((ushort) player_id_list_length);
        for(var player_id_list_i = 0; player_id_list_i < player_id_list_length; player_id_list_i += 1) {
            bw.Write(player_id_list[player_id_list_i]);
        }
        bw.Write(invite_type);
        bw.Write(sid);
    }
}
internal class toc_team_invite : toc_base {
    public int team_id;
    public p_team_player_info player;
    public int invite_type;
    public override string Typ { get { return  "team"; } }
    public override string Key { get { return "invite"; } }
    public override string Name { get { return "toc_team_invite"; } }
    public override int    Id { get { return 0x0a0004; } }
    public override void Load(BinaryReader br) {
        team_id = br.ReadInt32();
        var player_tmp = new p_team_player_info();
        player_tmp.id = br.ReadInt64();
        player_tmp.name = LoadString(br);
        player_tmp.sex = br.ReadInt32();
        player_tmp.icon = br.ReadInt32();
        player_tmp.online = br.ReadBoolean();
        player_tmp.fight = br.ReadBoolean();
        player_tmp.level = br.ReadInt32();
        player_tmp.honor = br.ReadInt32();
        player_tmp.nick_name = LoadString(br);
        player_tmp.credit = br.ReadInt32();
        player_tmp.total_credit = br.ReadInt32();
        player_tmp.vip_level = br.ReadInt32();
        player_tmp.head_frame_id = br.ReadInt32();
        player = player_tmp;
        // invite_type comes after the whole player block, the same way it follows the id list in
        // the request.
        invite_type = br.ReadInt32();
        sid = br.ReadUInt32();
    }
}
