/*
 * Pairs the team apply request with its response; both share Typ "team", Key "apply" and the same
 * Id. The request writes only team_id and then sid, while the response decodes one player's
 * p_team_player_info and then sid.
 */
using System.IO;
internal class tos_team_apply : tos_base {
    public int team_id;
    public override string Typ { get { return  "team"; } }
    public override string Key { get { return "apply"; } }
    public override string Name { get { return "tos_team_apply"; } }
    public override int    Id { get { return 0x0a0006; } }
    public override void Save(BinaryWriter bw) {
        // BinaryWriter writes team_id as 4 little-endian bytes, ahead of sid.
        bw.Write(team_id);
        bw.Write(sid);
    }
}
internal class toc_team_apply : toc_base {
    public p_team_player_info player;
    public override string Typ { get { return  "team"; } }
    public override string Key { get { return "apply"; } }
    public override string Name { get { return "toc_team_apply"; } }
    public override int    Id { get { return 0x0a0006; } }
    public override void Load(BinaryReader br) {
        // The player fields are read in the same sequence as every other p_team_player_info
        // decoder in the team messages, ending with vip_level and head_frame_id.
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
        sid = br.ReadUInt32();
    }
}
