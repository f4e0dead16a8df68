/*
 * Defines the room messages and the p_player_info record they share. Most toc classes here embed
 * that record and decode it inline with the same eight reads: an Int64 player_id, a LoadString
 * name, then six Int32 values from icon to head_frame_id. Because the layout is repeated in every
 * Load, changing p_player_info's wire format means editing each copy identically. The tos requests
 * write their fields in Save, a request and its reply share Key and Id (set_rule uses 393226), and
 * every payload ends with sid.
 */
using System.IO;

/// <summary>
/// A player record as the room messages decode it. Its three attributed fields are read last, after
/// honor, in the order room_pos, vip_level, head_frame_id.
/// </summary>
public class p_player_info
{
    public long player_id;
    public string name;
    public int icon;
    public int level;
    public int honor;

    [global::졶.NORVINOSerialize(0, false)]
    public int room_pos; //-1表示没有位置

    [global::졶.NORVINOSerialize(0, false)]
    public int vip_level;

    [global::졶.NORVINOSerialize(0, false)]
    public int head_frame_id; //头像外围的头像框id 为0表示没有头像框
}

/// <summary>
/// A full room snapshot: the leader id, three member lists, then rule, map, max_player and sid.
/// </summary>
internal class toc_room_info : toc_base
{
    public long leader;
    public p_player_info[] players;
    public p_player_info[] referees;
    public p_player_info[] spectators;

    public string rule;
    public int map;
    public int max_player;

    public override string Typ
    {
        get { return "room"; }
    }

    public override string Key
    {
        get { return "info"; }
    }

    public override string Name
    {
        get { return "toc_room_info"; }
    }

    public override int Id
    {
        get { return 393217; }
    }

    public override void Load(BinaryReader br)
    {
        leader = br.ReadInt64();
        // Each list is a UInt16 count followed by that many records, and a count of 0 leaves an
        // empty array. This loop keeps the count in size, while the referee and spectator loops
        // size their arrays straight from ReadUInt16; the effect is the same.
        var size = br.ReadUInt16();
        var var_players = new p_player_info[size];
        for (var i = 0; i < size; i++)
        {
            var cell = new p_player_info();
            cell.player_id = br.ReadInt64();
            cell.name = LoadString(br);
            cell.icon = br.ReadInt32();
            cell.level = br.ReadInt32();
            cell.honor = br.ReadInt32();
            cell.room_pos = br.ReadInt32();
            cell.vip_level = br.ReadInt32();
            cell.head_frame_id = br.ReadInt32();
            var_players[i] = cell;
        }
        players = var_players;

        // The referee count can only be read after every player record has been consumed, because
        // the name strings make each record's length variable.
        var var_referees = new p_player_info[br.ReadUInt16()];
        for (var i = 0; i < var_referees.Length; i++)
        {
            var cell = new p_player_info();
            cell.player_id = br.ReadInt64();
            cell.name = LoadString(br);
            cell.icon = br.ReadInt32();
            cell.level = br.ReadInt32();
            cell.honor = br.ReadInt32();
            cell.room_pos = br.ReadInt32();
            cell.vip_level = br.ReadInt32();
            cell.head_frame_id = br.ReadInt32();
            var_referees[i] = cell;
        }
        referees = var_referees;

        var var_spectators = new p_player_info[br.ReadUInt16()];
        for (var i = 0; i < var_spectators.Length; i++)
        {
            var cell = new p_player_info();
            cell.player_id = br.ReadInt64();
            cell.name = LoadString(br);
            cell.icon = br.ReadInt32();
            cell.level = br.ReadInt32();
            cell.honor = br.ReadInt32();
            cell.room_pos = br.ReadInt32();
            cell.vip_level = br.ReadInt32();
            cell.head_frame_id = br.ReadInt32();
            var_spectators[i] = cell;
        }
        spectators = var_spectators;

        // rule, map and max_player come in the same order as in toc_room_set_rule.Load.
        rule = LoadString(br);
        map = br.ReadInt32();
        max_player = br.ReadInt32();
        sid = br.ReadUInt32();
    }
}

/// <summary>
/// Carries one p_player_info. join_referee and join_spectator below have the identical layout and
/// differ only in Key, Name and Id.
/// </summary>
internal class toc_room_join_player : toc_base
{
    public p_player_info player;

    public override string Typ
    {
        get { return "room"; }
    }

    public override string Key
    {
        get { return "join_player"; }
    }

    public override string Name
    {
        get { return "toc_room_join_player"; }
    }

    public override int Id
    {
        get { return 393219; }
    }

    public override void Load(BinaryReader br)
    {
        var var_player = new p_player_info();
        var_player.player_id = br.ReadInt64();
        var_player.name = LoadString(br);
        var_player.icon = br.ReadInt32();
        var_player.level = br.ReadInt32();
        var_player.honor = br.ReadInt32();
        var_player.room_pos = br.ReadInt32();
        var_player.vip_level = br.ReadInt32();
        var_player.head_frame_id = br.ReadInt32();
        player = var_player;

        sid = br.ReadUInt32();
    }
}

internal class toc_room_join_referee : toc_base
{
    public p_player_info player;

    public override string Typ
    {
        get { return "room"; }
    }

    public override string Key
    {
        get { return "join_referee"; }
    }

    public override string Name
    {
        get { return "toc_room_join_referee"; }
    }

    public override int Id
    {
        get { return 393220; }
    }

    public override void Load(BinaryReader br)
    {
        var var_player = new p_player_info();
        var_player.player_id = br.ReadInt64();
        var_player.name = LoadString(br);
        var_player.icon = br.ReadInt32();
        var_player.level = br.ReadInt32();
        var_player.honor = br.ReadInt32();
        var_player.room_pos = br.ReadInt32();
        var_player.vip_level = br.ReadInt32();
        var_player.head_frame_id = br.ReadInt32();
        player = var_player;

        sid = br.ReadUInt32();
    }
}

internal class toc_room_join_spectator : toc_base
{
    public p_player_info player;

    public override string Typ
    {
        get { return "room"; }
    }

    public override string Key
    {
        get { return "join_spectator"; }
    }

    public override string Name
    {
        get { return "toc_room_join_spectator"; }
    }

    public override int Id
    {
        get { return 393221; }
    }

    public override void Load(BinaryReader br)
    {
        var var_player = new p_player_info();
        var_player.player_id = br.ReadInt64();
        var_player.name = LoadString(br);
        var_player.icon = br.ReadInt32();
        var_player.level = br.ReadInt32();
        var_player.honor = br.ReadInt32();
        var_player.room_pos = br.ReadInt32();
        var_player.vip_level = br.ReadInt32();
        var_player.head_frame_id = br.ReadInt32();
        player = var_player;

        sid = br.ReadUInt32();
    }
}

/// <summary>
/// The request sends only sid. The reply under the same Id 393224 returns the affected player's
/// full record.
/// </summary>
internal class tos_room_change_side : tos_base
{
    public override string Typ
    {
        get { return "room"; }
    }

    public override string Key
    {
        get { return "change_side"; }
    }

    public override string Name
    {
        get { return "tos_room_change_side"; }
    }

    public override int Id
    {
        get { return 393224; }
    }

    public override void Save(BinaryWriter bw)
    {
        bw.Write(sid);
    }
}

internal class toc_room_change_side : toc_base
{
    public p_player_info player;

    public override string Typ
    {
        get { return "room"; }
    }

    public override string Key
    {
        get { return "change_side"; }
    }

    public override string Name
    {
        get { return "toc_room_change_side"; }
    }

    public override int Id
    {
        get { return 393224; }
    }

    public override void Load(BinaryReader br)
    {
        var var_player = new p_player_info();
        var_player.player_id = br.ReadInt64();
        var_player.name = LoadString(br);
        var_player.icon = br.ReadInt32();
        var_player.level = br.ReadInt32();
        var_player.honor = br.ReadInt32();
        var_player.room_pos = br.ReadInt32();
        var_player.vip_level = br.ReadInt32();
        var_player.head_frame_id = br.ReadInt32();
        player = var_player;

        sid = br.ReadUInt32();
    }
}

/// <summary>
/// Both the request and its reply use Id 393225 but carry different fields.
/// </summary>
internal class tos_room_change_identity : tos_base
{
    public int identity;
    public int side;

    public override string Typ
    {
        get { return "room"; }
    }

    public override string Key
    {
        get { return "change_identity"; }
    }

    public override string Name
    {
        get { return "tos_room_change_identity"; }
    }

    public override int Id
    {
        get { return 393225; }
    }

    public override void Save(BinaryWriter bw)
    {
        // identity is written before side. The reply echoes identity after the player record but
        // carries no side.
        bw.Write(identity);
        bw.Write(side);
        bw.Write(sid);
    }
}

internal class toc_room_change_identity : toc_base
{
    public p_player_info player;
    public int identity;

    public override string Typ
    {
        get { return "room"; }
    }

    public override string Key
    {
        get { return "change_identity"; }
    }

    public override string Name
    {
        get { return "toc_room_change_identity"; }
    }

    public override int Id
    {
        get { return 393225; }
    }

    public override void Load(BinaryReader br)
    {
        var var_player = new p_player_info();
        var_player.player_id = br.ReadInt64();
        var_player.name = LoadString(br);
        var_player.icon = br.ReadInt32();
        var_player.level = br.ReadInt32();
        var_player.honor = br.ReadInt32();
        var_player.room_pos = br.ReadInt32();
        var_player.vip_level = br.ReadInt32();
        var_player.head_frame_id = br.ReadInt32();
        player = var_player;
        // identity is read after head_frame_id, outside the embedded record, so it is the last
        // field before sid.
        identity = br.ReadInt32();

        sid = br.ReadUInt32();
    }
}

internal class tos_room_set_rule : tos_base
{
    public string rule;
    public int map;
    public int max_player;

    public override string Typ
    {
        get { return "room"; }
    }

    public override string Key
    {
        get { return "set_rule"; }
    }

    public override string Name
    {
        get { return "tos_room_set_rule"; }
    }

    public override int Id
    {
        get { return 393226; }
    }

    public override void Save(BinaryWriter bw)
    {
        // rule is written through SaveString before the two Int32 values, which matches the read
        // order in toc_room_set_rule.Load.
        SaveString(bw, rule);
        bw.Write(map);
        bw.Write(max_player);
        bw.Write(sid);
    }
}

internal class toc_room_set_rule : toc_base
{
    public string rule;
    public int map;
    public int max_player;

    public override string Typ
    {
        get { return "room"; }
    }

    public override string Key
    {
        get { return "set_rule"; }
    }

    public override string Name
    {
        get { return "toc_room_set_rule"; }
    }

    public override int Id
    {
        get { return 393226; }
    }

    public override void Load(BinaryReader br)
    {
        rule = LoadString(br);
        map = br.ReadInt32();
        max_player = br.ReadInt32();
        sid = br.ReadUInt32();
    }
}

/// <summary>
/// The request lists the invited player ids, while the reply under the same Id carries one
/// inviter's record and the room details.
/// </summary>
internal class tos_room_invite : tos_base
{
    public int invite_type; //请求战友:0 请求好友:1
    public long[] player_id_list;

    public override string Typ
    {
        get { return "room"; }
    }

    public override string Key
    {
        get { return "invite"; }
    }

    public override string Name
    {
        get { return "tos_room_invite"; }
    }

    public override int Id
    {
        get { return 393227; }
    }

    public override void Save(BinaryWriter bw)
    {
        // The layout is an Int32 invite_type, a UInt16 count, each id as an Int64, then sid. For 2
        // ids that is 4 + 2 + 16 + 4 = 26 bytes.
        bw.Write(invite_type);
        var var_player_id_list = player_id_list;
        // The null check comes first because the length check reads Length. A list longer than
        // 32767 fails the second check before its count is cast to ushort.
        Assert(var_player_id_list != null, "null value: this.player_id_list", null);
        Assert(var_player_id_list.Length <= 32767, "this.player_id_list length out of range:", var_player_id_list.Length);
        bw.Write((ushort)var_player_id_list.Length);
        for (var i = 0; i < var_player_id_list.Length; i++)
        {
            bw.Write(var_player_id_list[i]);
        }
        bw.Write(sid);
    }
}

internal class toc_room_invite : toc_base
{
    public p_player_info player;
    public int room_id;
    public int mode;
    public string rule;
    public int map;
    public int invite_type; //请求战友:0 请求好友:1

    public override string Typ
    {
        get { return "room"; }
    }

    public override string Key
    {
        get { return "invite"; }
    }

    public override string Name
    {
        get { return "toc_room_invite"; }
    }

    public override int Id
    {
        get { return 393227; }
    }

    public override void Load(BinaryReader br)
    {
        var var_player = new p_player_info();
        var_player.player_id = br.ReadInt64();
        var_player.name = LoadString(br);
        var_player.icon = br.ReadInt32();
        var_player.level = br.ReadInt32();
        var_player.honor = br.ReadInt32();
        var_player.room_pos = br.ReadInt32();
        var_player.vip_level = br.ReadInt32();
        var_player.head_frame_id = br.ReadInt32();
        player = var_player;
        // After the inviter's record come room_id, mode, rule, map and invite_type, in that order.
        // Among these room messages, only this one carries mode.
        room_id = br.ReadInt32();
        mode = br.ReadInt32();
        rule = LoadString(br);
        map = br.ReadInt32();
        invite_type = br.ReadInt32();

        sid = br.ReadUInt32();
    }
}

internal class tos_room_accept_invite : tos_base
{
    public int invite_type; //请求战友:0 请求好友:1
    public int room_id;

    public override string Typ
    {
        get { return "room"; }
    }

    public override string Key
    {
        get { return "accept_invite"; }
    }

    public override string Name
    {
        get { return "tos_room_accept_invite"; }
    }

    public override int Id
    {
        get { return 393228; }
    }

    public override void Save(BinaryWriter bw)
    {
        // invite_type is written before room_id, which is the reverse of their order in
        // toc_room_invite. Take the field order from each class rather than copying it from its
        // partner.
        bw.Write(invite_type);
        bw.Write(room_id);
        bw.Write(sid);
    }
}

internal class tos_room_refuse_invite : tos_base
{
    public int room_id;

    public override string Typ
    {
        get { return "room"; }
    }

    public override string Key
    {
        get { return "refuse_invite"; }
    }

    public override string Name
    {
        get { return "tos_room_refuse_invite"; }
    }

    public override int Id
    {
        get { return 393229; }
    }

    public override void Save(BinaryWriter bw)
    {
        // Only the room id and sid are sent. The reply under the same Id 393229 returns a player
        // record.
        bw.Write(room_id);
        bw.Write(sid);
    }
}

internal class toc_room_refuse_invite : toc_base
{
    public p_player_info player;

    public override string Typ
    {
        get { return "room"; }
    }

    public override string Key
    {
        get { return "refuse_invite"; }
    }

    public override string Name
    {
        get { return "toc_room_refuse_invite"; }
    }

    public override int Id
    {
        get { return 393229; }
    }

    public override void Load(BinaryReader br)
    {
        var var_player = new p_player_info();
        var_player.player_id = br.ReadInt64();
        var_player.name = LoadString(br);
        var_player.icon = br.ReadInt32();
        var_player.level = br.ReadInt32();
        var_player.honor = br.ReadInt32();
        var_player.room_pos = br.ReadInt32();
        var_player.vip_level = br.ReadInt32();
        var_player.head_frame_id = br.ReadInt32();
        player = var_player;

        sid = br.ReadUInt32();
    }
}

internal class tos_room_add_robot : tos_base
{
    public int id;
    public int pos;

    public override string Typ
    {
        get { return "room"; }
    }

    public override string Key
    {
        get { return "add_robot"; }
    }

    public override string Name
    {
        get { return "tos_room_add_robot"; }
    }

    public override int Id
    {
        get { return 393230; }
    }

    public override void Save(BinaryWriter bw)
    {
        // id and pos go out as two Int32 values. The reply returns the added entry as a full
        // p_player_info in robot.
        bw.Write(id);
        bw.Write(pos);
        bw.Write(sid);
    }
}

internal class toc_room_add_robot : toc_base
{
    public p_player_info robot;

    public override string Typ
    {
        get { return "room"; }
    }

    public override string Key
    {
        get { return "add_robot"; }
    }

    public override string Name
    {
        get { return "toc_room_add_robot"; }
    }

    public override int Id
    {
        get { return 393230; }
    }

    public override void Load(BinaryReader br)
    {
        // The robot is decoded with the same eight-field layout as a player, so its player_id is
        // also read as an Int64.
        var var_robot = new p_player_info();
        var_robot.player_id = br.ReadInt64();
        var_robot.name = LoadString(br);
        var_robot.icon = br.ReadInt32();
        var_robot.level = br.ReadInt32();
        var_robot.honor = br.ReadInt32();
        var_robot.room_pos = br.ReadInt32();
        var_robot.vip_level = br.ReadInt32();
        var_robot.head_frame_id = br.ReadInt32();
        robot = var_robot;

        sid = br.ReadUInt32();
    }
}

internal class tos_room_kick : tos_base
{
    public long player_id;

    public override string Typ
    {
        get { return "room"; }
    }

    public override string Key
    {
        get { return "kick"; }
    }

    public override string Name
    {
        get { return "tos_room_kick"; }
    }

    public override int Id
    {
        get { return 393231; }
    }

    public override void Save(BinaryWriter bw)
    {
        // player_id is written as an Int64, the same width at which p_player_info.player_id is
        // read.
        bw.Write(player_id);
        bw.Write(sid);
    }
}

internal class toc_room_chat : toc_base
{
    public p_player_info player;
    public string msg;

    public override string Typ
    {
        get { return "room"; }
    }

    public override string Key
    {
        get { return "chat"; }
    }

    public override string Name
    {
        get { return "toc_room_chat"; }
    }

    public override int Id
    {
        get { return 393232; }
    }

    public override void Load(BinaryReader br)
    {
        var var_player = new p_player_info();
        var_player.player_id = br.ReadInt64();
        var_player.name = LoadString(br);
        var_player.icon = br.ReadInt32();
        var_player.level = br.ReadInt32();
        var_player.honor = br.ReadInt32();
        var_player.room_pos = br.ReadInt32();
        var_player.vip_level = br.ReadInt32();
        var_player.head_frame_id = br.ReadInt32();
        player = var_player;
        // msg is read after the sender's record, so any change to p_player_info's layout shifts
        // where the message text starts.
        msg = LoadString(br);

        sid = br.ReadUInt32();
    }
}
