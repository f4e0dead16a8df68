/*
 * Team chat in both directions: the request sends just the message text and then sid, and the
 * response decodes a player's full p_team_player_info, then the text, then sid. Both classes share
 * Typ, Key and Id.
 */
using System.IO;
internal class tos_team_chat : tos_base {
    public string msg;
    public override string Typ { get { return  "team"; } }
    public override string Key { get { return "chat"; } }
    public override string Name { get { return "tos_team_chat"; } }
    public override int    Id { get { return 0x0a0009; } }
    public override void Save(BinaryWriter bw) {
        // The text goes through the base SaveString helper before sid, so sid always ends the
        // payload.
        SaveString(bw, msg);
        bw.Write(sid);
    }
}
internal class toc_team_chat : toc_base {
    public p_team_player_info player;
    public string msg;
    public override string Typ { get { return  "team"; } }
    public override string Key { get { return "chat"; } }
    public override string Name { get { return "toc_team_chat"; } }
    public override int    Id { get { return 0x0a0009; } }
    public override void Load(BinaryReader br) {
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
        // msg follows the thirteen player fields, so it can only be read after the whole player
        // block.
        msg = LoadString(br);
        sid = br.ReadUInt32();
    }
}
