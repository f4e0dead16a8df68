/*
 * Defines p_team_player_info, the player record used by the apply, chat, invite, last-fight and
 * info messages, and decodes a full team snapshot: id, leader, name, join settings, a 16-bit
 * counted player list, and then the type byte and sid. type is read after the player list, not
 * beside the other settings.
 */
using System.IO;
/// <summary>
/// Field declaration order matches the read order in every Load that builds this type, from id
/// through head_frame_id.
/// </summary>
public class p_team_player_info {
    public long id;
    public string name;
    public int sex;
    public int icon;
    public bool online;
    public bool fight;
    public int level;
    public int honor;
    public string nick_name;
    public int credit;
    public int total_credit;
    /// <summary>
    /// Carries the same attribute as the matching fields of p_team_role; the Load methods still
    /// read both fields as 32-bit integers at the end of the record.
    /// </summary>
    [global::졶.NORVINOSerialize(0, false)]
    public int vip_level;
    [global::졶.NORVINOSerialize(0, false)]
    public int head_frame_id;
}
internal class toc_team_info : toc_base {
    public int id;
    public long leader;
    public string name;
    public bool open;
    public byte verify_join;
    public int verify_range;
    public p_team_player_info[] players;
    public byte type;
    public override string Typ { get { return  "team"; } }
    public override string Key { get { return "info"; } }
    public override string Name { get { return "toc_team_info"; } }
    public override int    Id { get { return 0x0a0001; } }
    public override void Load(BinaryReader br) {
        id = br.ReadInt32();
        leader = br.ReadInt64();
        name = LoadString(br);
        open = br.ReadBoolean();
        verify_join = br.ReadByte();
        verify_range = br.ReadInt32();
        // The player count follows verify_range; zero players yields an empty array.
        var players_Count = br.ReadUInt16();
        var players_tmp = new p_team_player_info[players_Count];
        for(var players_i = 0; players_i < players_Count; players_i += 1) {
            var players_tmp_tmp = new p_team_player_info();
            players_tmp_tmp.id = br.ReadInt64();
            players_tmp_tmp.name = LoadString(br);
            players_tmp_tmp.sex = br.ReadInt32();
            players_tmp_tmp.icon = br.ReadInt32();
            players_tmp_tmp.online = br.ReadBoolean();
            players_tmp_tmp.fight = br.ReadBoolean();
            players_tmp_tmp.level = br.ReadInt32();
            players_tmp_tmp.honor = br.ReadInt32();
            players_tmp_tmp.nick_name = LoadString(br);
            players_tmp_tmp.credit = br.ReadInt32();
            players_tmp_tmp.total_credit = br.ReadInt32();
            players_tmp_tmp.vip_level = br.ReadInt32();
            players_tmp_tmp.head_frame_id = br.ReadInt32();
            players_tmp[players_i] = players_tmp_tmp;
        }
        players = players_tmp;
        // type is declared after players and read after them too, so moving this read up would
        // misalign every later read.
        type = br.ReadByte();
        sid = br.ReadUInt32();
    }
}
