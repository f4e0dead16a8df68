/*
 * Defines the fight-channel messages. The toc classes decode a payload from a BinaryReader in
 * Load, and the tos classes encode one into a BinaryWriter in Save. Each class reports a fixed
 * Typ, Key, Name and Id, and a tos/toc pair with the same Key shares its Id, as join_game_end_team
 * does with 262302. Fields are read in exactly their wire order and sid always comes last, so
 * adding or reordering a field means changing both ends of the protocol. Lists arrive as a UInt16
 * count followed by that many entries.
 */
using System.IO;

internal class toc_fight_skip_video : toc_base
{
    public override string Typ
    {
        get { return "fight"; }
    }

    public override string Key
    {
        get { return "skip_video"; }
    }

    public override string Name
    {
        get { return "toc_fight_skip_video"; }
    }

    public override int Id
    {
        get { return 262297; }
    }

    /// <summary>
    /// The payload holds nothing but the four-byte sid; this message carries no fields of its own.
    /// </summary>
    public override void Load(BinaryReader br)
    {
        sid = br.ReadUInt32();
    }
}

internal class toc_fight_update_rank : toc_base
{
    /// <summary>
    /// A single key/rank pair, read as two Int32 values.
    /// </summary>
    public class p_key_rank
    {
        public int key;
        public int rank;
    }

    /// <summary>
    /// The six constants run from 1 to 6. Load never consults them and stores each key exactly as
    /// it was read, without checking it.
    /// </summary>
    public const int key_murder_rank = 1;
    public const int key_target_kill_rank = 2;
    public const int key_target_time_rank = 3;
    public const int key_damage_sum_rank = 4;
    public const int key_cure_sum_rank = 5;
    public const int key_dead_sum_rank = 6;
    public p_key_rank[] ranks;

    public override string Typ
    {
        get { return "fight"; }
    }

    public override string Key
    {
        get { return "update_rank"; }
    }

    public override string Name
    {
        get { return "toc_fight_update_rank"; }
    }

    public override int Id
    {
        get { return 262298; }
    }

    public override void Load(BinaryReader br)
    {
        // The count is an unsigned 16-bit value, so there can be at most 65535 pairs, and a count
        // of 0 yields an empty array rather than null. For a count of 2 the method reads the
        // 2-byte count, 2 × 8 bytes of pairs and the 4-byte sid, 22 bytes in all.
        var size = br.ReadUInt16();
        var var_ranks = new p_key_rank[size];
        for (var i = 0; i < size; i++)
        {
            var cell = new p_key_rank();
            cell.key = br.ReadInt32();
            cell.rank = br.ReadInt32();
            var_ranks[i] = cell;
        }
        // ranks is assigned only after the loop finishes. If the stream ends partway through the
        // list, BinaryReader throws EndOfStreamException and the previous array stays in place.
        ranks = var_ranks;

        sid = br.ReadUInt32();
    }
}

internal class toc_fight_hero_broadcast : toc_base
{
    public int killed_actor_id;
    public int item_id;
    public int actor_id;
    public string broadcast_key_name;

    public override string Typ
    {
        get { return "fight"; }
    }

    public override string Key
    {
        get { return "hero_broadcast"; }
    }

    public override string Name
    {
        get { return "toc_fight_hero_broadcast"; }
    }

    public override int Id
    {
        get { return 262299; }
    }

    public override void Load(BinaryReader br)
    {
        killed_actor_id = br.ReadInt32();
        item_id = br.ReadInt32();
        actor_id = br.ReadInt32();
        // LoadString's framing decides how many bytes the key name takes, so sid can only be found
        // after the string has been fully consumed, never at a fixed offset.
        broadcast_key_name = LoadString(br);
        sid = br.ReadUInt32();
    }
}

internal class toc_fight_use_skill_fail : toc_base
{
    public int skill_id;
    public string err;

    public override string Typ
    {
        get { return "fight"; }
    }

    public override string Key
    {
        get { return "use_skill_fail"; }
    }

    public override string Name
    {
        get { return "toc_fight_use_skill_fail"; }
    }

    public override int Id
    {
        get { return 262300; }
    }

    public override void Load(BinaryReader br)
    {
        skill_id = br.ReadInt32();
        // err follows the skill id and must be read completely before sid.
        err = LoadString(br);
        sid = br.ReadUInt32();
    }
}

internal class toc_fight_show_time : toc_base
{
    public int actor_id;
    public int hero_id;
    public int start_id;
    public int end_id;

    public override string Typ
    {
        get { return "fight"; }
    }

    public override string Key
    {
        get { return "show_time"; }
    }

    public override string Name
    {
        get { return "toc_fight_show_time"; }
    }

    public override int Id
    {
        get { return 262301; }
    }

    public override void Load(BinaryReader br)
    {
        // Four Int32 fields take 16 bytes before the sid, making this a fixed 20-byte payload.
        actor_id = br.ReadInt32();
        hero_id = br.ReadInt32();
        start_id = br.ReadInt32();
        end_id = br.ReadInt32();
        sid = br.ReadUInt32();
    }
}

internal class tos_fight_join_game_end_team : tos_base
{
    public override string Typ
    {
        get { return "fight"; }
    }

    public override string Key
    {
        get { return "join_game_end_team"; }
    }

    public override string Name
    {
        get { return "tos_fight_join_game_end_team"; }
    }

    public override int Id
    {
        get { return 262302; }
    }

    /// <summary>
    /// The request carries no field besides sid. The toc reply with the same Id 262302 returns the
    /// team counters and the member ids.
    /// </summary>
    public override void Save(BinaryWriter bw)
    {
        bw.Write(sid);
    }
}

internal class toc_fight_join_game_end_team : toc_base
{
    public int team_id;
    public int cur_cnt;
    public int total_cnt;
    public long[] player_id;

    public override string Typ
    {
        get { return "fight"; }
    }

    public override string Key
    {
        get { return "join_game_end_team"; }
    }

    public override string Name
    {
        get { return "toc_fight_join_game_end_team"; }
    }

    public override int Id
    {
        get { return 262302; }
    }

    public override void Load(BinaryReader br)
    {
        team_id = br.ReadInt32();
        cur_cnt = br.ReadInt32();
        total_cnt = br.ReadInt32();
        // A UInt16 count and that many Int64 ids follow the three counters. With 3 ids the payload
        // is 12 + 2 + 24 + 4 = 42 bytes. cur_cnt is stored as read and is not compared with the
        // array length.
        var size = br.ReadUInt16();
        var var_player_id = new long[size];
        for (var i = 0; i < size; i++)
        {
            var_player_id[i] = br.ReadInt64();
        }
        player_id = var_player_id;

        sid = br.ReadUInt32();
    }
}

internal class tos_fight_quit_game_end_team : tos_base
{
    public override string Typ
    {
        get { return "fight"; }
    }

    public override string Key
    {
        get { return "quit_game_end_team"; }
    }

    public override string Name
    {
        get { return "tos_fight_quit_game_end_team"; }
    }

    public override int Id
    {
        get { return 262303; }
    }

    public override void Save(BinaryWriter bw)
    {
        bw.Write(sid);
    }
}

/// <summary>
/// Matches toc_fight_join_game_end_team field for field under Id 262303. A layout change made to
/// one class is not carried over to the other.
/// </summary>
internal class toc_fight_quit_game_end_team : toc_base
{
    public int team_id;
    public int cur_cnt;
    public int total_cnt;
    public long[] player_id;

    public override string Typ
    {
        get { return "fight"; }
    }

    public override string Key
    {
        get { return "quit_game_end_team"; }
    }

    public override string Name
    {
        get { return "toc_fight_quit_game_end_team"; }
    }

    public override int Id
    {
        get { return 262303; }
    }

    public override void Load(BinaryReader br)
    {
        team_id = br.ReadInt32();
        cur_cnt = br.ReadInt32();
        total_cnt = br.ReadInt32();
        var size = br.ReadUInt16();
        var var_player_id = new long[size];
        for (var i = 0; i < size; i++)
        {
            var_player_id[i] = br.ReadInt64();
        }
        player_id = var_player_id;

        sid = br.ReadUInt32();
    }
}

/// <summary>
/// Carries only the two counters and no player list: 8 bytes plus sid.
/// </summary>
internal class toc_fight_game_end_team_player_cnt : toc_base
{
    public int cur_cnt;
    public int total_cnt;

    public override string Typ
    {
        get { return "fight"; }
    }

    public override string Key
    {
        get { return "game_end_team_player_cnt"; }
    }

    public override string Name
    {
        get { return "toc_fight_game_end_team_player_cnt"; }
    }

    public override int Id
    {
        get { return 262304; }
    }

    public override void Load(BinaryReader br)
    {
        cur_cnt = br.ReadInt32();
        total_cnt = br.ReadInt32();
        sid = br.ReadUInt32();
    }
}

/// <summary>
/// One entry of toc_fight_ideal_friend_show_id's list, read as an Int64 player_id followed by two
/// Int32 values, 16 bytes per entry.
/// </summary>
public class ideal_friend_show
{
    public long player_id;
    public int relation_id;
    public int value;
}

internal class toc_fight_ideal_friend_show_id : toc_base
{
    public ideal_friend_show[] list;

    public override string Typ
    {
        get { return "fight"; }
    }

    public override string Key
    {
        get { return "ideal_friend_show_id"; }
    }

    public override string Name
    {
        get { return "toc_fight_ideal_friend_show_id"; }
    }

    public override int Id
    {
        get { return 262305; }
    }

    public override void Load(BinaryReader br)
    {
        // With a count of 3 the loop consumes 48 bytes after the 2-byte count. list is replaced
        // only once every entry has been read.
        var size = br.ReadUInt16();
        var var_list = new ideal_friend_show[size];
        for (var i = 0; i < size; i++)
        {
            var cell = new ideal_friend_show();
            cell.player_id = br.ReadInt64();
            cell.relation_id = br.ReadInt32();
            cell.value = br.ReadInt32();
            var_list[i] = cell;
        }
        list = var_list;

        sid = br.ReadUInt32();
    }
}
