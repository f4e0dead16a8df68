/*
 * Decodes server-to-client combat messages from a binary stream and encodes one client-to-server
 * request into one. Every message class reports the constant Typ "fight" along with its own Key,
 * Name and Id. Each Load reads fields strictly in wire order and finishes with the uint sid, so
 * reordering or skipping any read shifts every later value. Arrays on the wire are a UInt16 count
 * followed by that many elements. Classes deriving from toc_fight_base also read the inherited
 * from and msgId just before sid. The p_ classes are plain records that Load fills field by field.
 */
using System;

/// <summary>
/// Message carrying a single scene item; its Load builds one p_scene_item_toc from the stream.
/// </summary>
internal class toc_fight_scene_items : toc_base
{
    /// <summary>
    /// Replaced as a whole at the end of Load, never mutated piecemeal.
    /// </summary>
    public p_scene_item_toc scene_item;

    public override string Typ
    {
        get
        {
            return "fight";
        }
    }

    public override string Key
    {
        get
        {
            return "scene_items";
        }
    }

    public override string Name
    {
        get
        {
            return "toc_fight_scene_items";
        }
    }

    public override int Id
    {
        get
        {
            return 262206;
        }
    }

    /// <summary>
    /// With a 3-element pos, this reads 12 bytes of uid/owner/vision, a 2-byte count, 12 bytes of
    /// floats, 12 bytes of item_id/cd/take_actor, 8 bytes of take_time and 4 bytes of sid, 50 bytes
    /// in total.
    /// </summary>
    public override void Load(System.IO.BinaryReader br)
    {
        p_scene_item_toc __scene_item;
        // Fields are filled into a local object, so if a read throws partway, scene_item keeps its
        // previous value.
        __scene_item = new p_scene_item_toc();
        __scene_item.uid = br.ReadInt32();
        __scene_item.owner = br.ReadInt32();
        __scene_item.vision = br.ReadInt32();
        // The count is unsigned 16-bit, so pos holds 0 to 65535 floats; a zero count gives an
        // empty array, not null.
        int __lenOfpos = br.ReadUInt16();
        float[] __posList = new float[__lenOfpos];
        for (int i = 0; i < __lenOfpos; i++)
        {
            __posList[i] = br.ReadSingle();
        }
        __scene_item.pos = __posList;
        __scene_item.item_id = br.ReadInt32();
        __scene_item.cd = br.ReadInt32();
        __scene_item.take_actor = br.ReadInt32();
        // take_time is the only 8-byte floating value in the record.
        __scene_item.take_time = br.ReadDouble();
        scene_item = __scene_item;
        sid = br.ReadUInt32();
    }
}

/// <summary>
/// Carries a batch of scene items using the same per-item layout as toc_fight_scene_items, repeated
/// under one count.
/// </summary>
internal class toc_fight_total_scene_items : toc_base
{
    public p_scene_item_toc[] list;

    public override string Typ
    {
        get
        {
            return "fight";
        }
    }

    public override string Key
    {
        get
        {
            return "total_scene_items";
        }
    }

    public override string Name
    {
        get
        {
            return "toc_fight_total_scene_items";
        }
    }

    public override int Id
    {
        get
        {
            return 262207;
        }
    }

    /// <summary>
    /// An empty batch is just a 2-byte zero count and the 4-byte sid, 6 bytes, and leaves list as
    /// an empty array.
    /// </summary>
    public override void Load(System.IO.BinaryReader br)
    {
        int __lenOflist = br.ReadUInt16();
        p_scene_item_toc[] __listList = new p_scene_item_toc[__lenOflist];
        for (int i = 0; i < __lenOflist; i++)
        {
            p_scene_item_toc v;
            v = new p_scene_item_toc();
            v.uid = br.ReadInt32();
            v.owner = br.ReadInt32();
            v.vision = br.ReadInt32();
            // Every item carries its own pos count, so items in one batch can have pos arrays of
            // different lengths.
            int __lenOfpos = br.ReadUInt16();
            float[] __posList = new float[__lenOfpos];
            for (int j = 0; j < __lenOfpos; j++)
            {
                __posList[j] = br.ReadSingle();
            }
            v.pos = __posList;
            v.item_id = br.ReadInt32();
            v.cd = br.ReadInt32();
            v.take_actor = br.ReadInt32();
            v.take_time = br.ReadDouble();
            __listList[i] = v;
        }
        // list is swapped in only after every item has been read, so a truncated stream leaves the
        // old array in place.
        list = __listList;
        sid = br.ReadUInt32();
    }
}

public class p_result_item
{
    public int item_id;
    public int item_cnt;
    public int time_limit;
    public int chip_color;
}

/// <summary>
/// Record filled by toc_fight_game_result.Load in exactly this field order.
/// </summary>
public class p_result_player
{
    public string name;
    public long player_id;
    public int praised_cnt;
    public float game_time;
    public int actor_id;
    public int level;
    public int camp;
    public int icon;
    public int kill;
    public int hero_type;
    /// <summary>
    /// These two fields carry an attribute with arguments (0, false), but the Load below reads both
    /// unconditionally, so they are always present on the wire.
    /// </summary>
    [global::졶.NORVINOSerialize(0, false)]
    public int vip_level;
    [global::졶.NORVINOSerialize(0, false)]
    public int head_frame_id;
}

public class p_camp_result
{
    public int death;
    public int camp;
    public int kill;
    public int win;
}

public class p_title_result
{
    public string title;
    public long player_id;
}

/// <summary>
/// End-of-match summary with per-player rows, per-camp rows and match-wide totals.
/// </summary>
internal class toc_fight_game_result : toc_base
{
    public p_result_player[] players;
    public p_camp_result[] camp_info;
    public float game_time;
    public int win_camp;
    public string game_type;
    public string win_type;
    public int game_round;

    public override string Typ
    {
        get
        {
            return "fight";
        }
    }

    public override string Key
    {
        get
        {
            return "game_result";
        }
    }

    public override string Name
    {
        get
        {
            return "toc_fight_game_result";
        }
    }

    public override int Id
    {
        get
        {
            return 262208;
        }
    }

    /// <summary>
    /// Read order is the players list, the camp_info list, game_time, win_camp, the game_type and
    /// win_type strings, game_round and then sid.
    /// </summary>
    public override void Load(System.IO.BinaryReader br)
    {
        int __lenOfplayers = br.ReadUInt16();
        p_result_player[] __playersList = new p_result_player[__lenOfplayers];
        for (int i = 0; i < __lenOfplayers; i++)
        {
            p_result_player v;
            v = new p_result_player();
            // The name is read first through the inherited LoadString, so its encoded length
            // decides where player_id begins.
            v.name = LoadString(br);
            // After the name, each player row is a fixed 48 bytes: one 8-byte id, one float and
            // ten 4-byte ints.
            v.player_id = br.ReadInt64();
            v.praised_cnt = br.ReadInt32();
            v.game_time = br.ReadSingle();
            v.actor_id = br.ReadInt32();
            v.level = br.ReadInt32();
            v.camp = br.ReadInt32();
            v.icon = br.ReadInt32();
            v.kill = br.ReadInt32();
            v.hero_type = br.ReadInt32();
            v.vip_level = br.ReadInt32();
            v.head_frame_id = br.ReadInt32();
            __playersList[i] = v;
        }
        // players is assigned before camp_info is read, so a failure in the later part leaves the
        // new players next to the old camp_info.
        players = __playersList;
        int __lenOfcamp_info = br.ReadUInt16();
        p_camp_result[] __camp_infoList = new p_camp_result[__lenOfcamp_info];
        for (int i = 0; i < __lenOfcamp_info; i++)
        {
            p_camp_result v;
            v = new p_camp_result();
            // Each camp row is four ints, 16 bytes, with death read before camp.
            v.death = br.ReadInt32();
            v.camp = br.ReadInt32();
            v.kill = br.ReadInt32();
            v.win = br.ReadInt32();
            __camp_infoList[i] = v;
        }
        camp_info = __camp_infoList;
        game_time = br.ReadSingle();
        win_camp = br.ReadInt32();
        // Two consecutive strings, each read through LoadString, so their lengths come from the
        // stream.
        game_type = LoadString(br);
        win_type = LoadString(br);
        game_round = br.ReadInt32();
        sid = br.ReadUInt32();
    }
}

public class p_arena_player_info
{
    public int actor_id;
    public int camp;
    public int order;
}

// 一个竞技场开始的时候的信息
internal class toc_fight_arena_begin_info : toc_base
{
    /// <summary>
    /// Two separate lists, each with its own count on the wire.
    /// </summary>
    public p_arena_player_info[] a_info;
    public p_arena_player_info[] b_info;
    public int a_index;
    public int b_index;
    public int time;

    public override string Typ
    {
        get
        {
            return "fight";
        }
    }

    public override string Key
    {
        get
        {
            return "arena_begin_info";
        }
    }

    public override string Name
    {
        get
        {
            return "toc_fight_arena_begin_info";
        }
    }

    public override int Id
    {
        get
        {
            return 262210;
        }
    }

    /// <summary>
    /// With 2 entries in a_info and 3 in b_info this reads 2+24 bytes, then 2+36 bytes, then 12
    /// bytes of indexes and time and 4 bytes of sid, 80 bytes in all.
    /// </summary>
    public override void Load(System.IO.BinaryReader br)
    {
        int __lenOfa_info = br.ReadUInt16();
        p_arena_player_info[] __a_infoList = new p_arena_player_info[__lenOfa_info];
        for (int i = 0; i < __lenOfa_info; i++)
        {
            p_arena_player_info v;
            v = new p_arena_player_info();
            v.actor_id = br.ReadInt32();
            v.camp = br.ReadInt32();
            v.order = br.ReadInt32();
            __a_infoList[i] = v;
        }
        a_info = __a_infoList;
        // The second list starts right after the last entry of the first, so a_info's count alone
        // fixes where b_info begins.
        int __lenOfb_info = br.ReadUInt16();
        p_arena_player_info[] __b_infoList = new p_arena_player_info[__lenOfb_info];
        for (int i = 0; i < __lenOfb_info; i++)
        {
            p_arena_player_info v;
            v = new p_arena_player_info();
            v.actor_id = br.ReadInt32();
            v.camp = br.ReadInt32();
            v.order = br.ReadInt32();
            __b_infoList[i] = v;
        }
        b_info = __b_infoList;
        a_index = br.ReadInt32();
        b_index = br.ReadInt32();
        time = br.ReadInt32();
        sid = br.ReadUInt32();
    }
}

// 竞赛模式中炸弹的信息
internal class toc_fight_bomb_info : toc_base
{
    /// <summary>
    /// Read as a signed int before the bomb_point array.
    /// </summary>
    public int bomb_holder;
    public float[] bomb_point;

    public override string Typ
    {
        get
        {
            return "fight";
        }
    }

    public override string Key
    {
        get
        {
            return "bomb_info";
        }
    }

    public override string Name
    {
        get
        {
            return "toc_fight_bomb_info";
        }
    }

    public override int Id
    {
        get
        {
            return 262213;
        }
    }

    /// <summary>
    /// bomb_point may arrive with a zero count, which yields an empty array.
    /// </summary>
    public override void Load(System.IO.BinaryReader br)
    {
        bomb_holder = br.ReadInt32();
        int __lenOfbomb_point = br.ReadUInt16();
        float[] __bomb_pointList = new float[__lenOfbomb_point];
        for (int i = 0; i < __lenOfbomb_point; i++)
        {
            __bomb_pointList[i] = br.ReadSingle();
        }
        bomb_point = __bomb_pointList;
        sid = br.ReadUInt32();
    }
}

/// <summary>
/// Message holding a list of actor/score pairs.
/// </summary>
internal class toc_fight_score : toc_base
{
    public p_king_score[] list;

    public override string Typ
    {
        get
        {
            return "fight";
        }
    }

    public override string Key
    {
        get
        {
            return "score";
        }
    }

    public override string Name
    {
        get
        {
            return "toc_fight_score";
        }
    }

    public override int Id
    {
        get
        {
            return 262214;
        }
    }

    /// <summary>
    /// Each entry is 8 bytes, actor_id then score, so n entries take 2 + 8n bytes before the sid.
    /// </summary>
    public override void Load(System.IO.BinaryReader br)
    {
        int __lenOflist = br.ReadUInt16();
        p_king_score[] __listList = new p_king_score[__lenOflist];
        for (int i = 0; i < __lenOflist; i++)
        {
            p_king_score v;
            v = new p_king_score();
            v.actor_id = br.ReadInt32();
            v.score = br.ReadInt32();
            __listList[i] = v;
        }
        list = __listList;
        sid = br.ReadUInt32();
    }
}

/// <summary>
/// Plain record used by toc_fight_score; its declaration after the user is fine in C#.
/// </summary>
internal class p_king_score
{
    public int actor_id;
    public int score;
}


/// <summary>
/// Carries per-camp scores plus a single trailing int.
/// </summary>
internal class toc_fight_king_camp : toc_base
{
    public p_king_camp_info[] camps;
    public int king_camp_last_win;

    public override string Typ
    {
        get
        {
            return "fight";
        }
    }

    public override string Key
    {
        get
        {
            return "king_camp";
        }
    }

    public override string Name
    {
        get
        {
            return "toc_fight_king_camp";
        }
    }

    public override int Id
    {
        get
        {
            return 262215;
        }
    }

    /// <summary>
    /// king_camp_last_win follows the camps list, so it can only be read once every camp entry has
    /// been consumed.
    /// </summary>
    public override void Load(System.IO.BinaryReader br)
    {
        int __lenOfcamps = br.ReadUInt16();
        p_king_camp_info[] __campsList = new p_king_camp_info[__lenOfcamps];
        for (int i = 0; i < __lenOfcamps; i++)
        {
            p_king_camp_info v;
            v = new p_king_camp_info();
            v.camp = br.ReadInt32();
            v.king_camp_score = br.ReadInt32();
            __campsList[i] = v;
        }
        camps = __campsList;
        king_camp_last_win = br.ReadInt32();
        sid = br.ReadUInt32();
    }
}

/// <summary>
/// Message holding per-actor solo progress entries.
/// </summary>
internal class toc_fight_king_solo : toc_base
{
    public p_king_solo_info[] list;

    public override string Typ
    {
        get
        {
            return "fight";
        }
    }

    public override string Key
    {
        get
        {
            return "king_solo";
        }
    }

    public override string Name
    {
        get
        {
            return "toc_fight_king_solo";
        }
    }

    public override int Id
    {
        get
        {
            return 262216;
        }
    }

    /// <summary>
    /// Each entry is three ints, 12 bytes, read as actor_id, king_cur_seq, king_cur_weapon_kill.
    /// </summary>
    public override void Load(System.IO.BinaryReader br)
    {
        int __lenOflist = br.ReadUInt16();
        p_king_solo_info[] __listList = new p_king_solo_info[__lenOflist];
        for (int i = 0; i < __lenOflist; i++)
        {
            p_king_solo_info v;
            v = new p_king_solo_info();
            v.actor_id = br.ReadInt32();
            v.king_cur_seq = br.ReadInt32();
            v.king_cur_weapon_kill = br.ReadInt32();
            __listList[i] = v;
        }
        list = __listList;
        sid = br.ReadUInt32();
    }
}

internal class p_king_solo_info
{
    public int actor_id;
    public int king_cur_seq;
    public int king_cur_weapon_kill;
}

internal class p_king_camp_info
{
    public int camp;
    public int king_camp_score;
}

/// <summary>
/// Derives from toc_fight_base, so its wire form ends with from and msgId before sid.
/// </summary>
internal class toc_fight_weapon_motion : toc_fight_base
{
    public int weapon_id;
    public int bullet_id;
    public int motion;

    public override string Typ
    {
        get
        {
            return "fight";
        }
    }

    public override string Key
    {
        get
        {
            return "weapon_motion";
        }
    }

    public override string Name
    {
        get
        {
            return "toc_fight_weapon_motion";
        }
    }

    public override int Id
    {
        get
        {
            return 262217;
        }
    }

    /// <summary>
    /// Payload is 12 bytes, then 4-byte from, 4-byte msgId and 4-byte sid, 24 bytes in total.
    /// </summary>
    public override void Load(System.IO.BinaryReader br)
    {
        weapon_id = br.ReadInt32();
        bullet_id = br.ReadInt32();
        motion = br.ReadInt32();
        // from and msgId are fields inherited from toc_fight_base; their position between payload
        // and sid is fixed by this order.
        from = br.ReadInt32();
        msgId = br.ReadUInt32();
        sid = br.ReadUInt32();
    }
}

/// <summary>
/// Outgoing request; its Save writes the same kind of count-prefixed arrays that the incoming
/// classes read.
/// </summary>
internal class tos_fight_weapon_awaken_skill : tos_base
{
    public int awaken_id;
    public float[] pos;
    public int[] target_ids;

    public override string Typ
    {
        get
        {
            return "fight";
        }
    }

    public override string Key
    {
        get
        {
            return "weapon_awaken_skill";
        }
    }

    public override string Name
    {
        get
        {
            return "tos_fight_weapon_awaken_skill";
        }
    }

    public override int Id
    {
        get
        {
            return 262222;
        }
    }

    /// <summary>
    /// With 3 pos floats and 2 target ids this writes 4 + 2 + 12 + 2 + 8 + 4 bytes, 32 in total.
    /// </summary>
    public override void Save(System.IO.BinaryWriter bw)
    {
        bw.Write(awaken_id);
        float[] __byPos = this.pos;
        // The null check comes before Length is touched below.
        Assert(__byPos != null, "null value: this.pos", null);
        // The length is checked against Int16.MaxValue, 32767, before being written as a UInt16
        // count.
        Assert(__byPos.Length <= Int16.MaxValue, "this.pos length out of range:", __byPos.Length);
        bw.Write((UInt16)__byPos.Length);
        for (int i = 0; i < __byPos.Length; i++)
        {
            bw.Write(__byPos[i]);
        }
        int[] __byTarget_ids = this.target_ids;
        Assert(__byTarget_ids != null, "null value: this.target_ids", null);
        Assert(__byTarget_ids.Length <= Int16.MaxValue, "this.target_ids length out of range:", __byTarget_ids.Length);
        // The count goes out before the elements, matching the read side, which allocates from the
        // count first.
        bw.Write((UInt16)__byTarget_ids.Length);
        for (int i = 0; i < __byTarget_ids.Length; i++)
        {
            bw.Write(__byTarget_ids[i]);
        }
        // Only sid trails the payload; no from or msgId is written by this request.
        bw.Write(sid);
    }
}

/// <summary>
/// Shares Key and Id with the outgoing tos_fight_weapon_awaken_skill, but its layout differs:
/// skill_id and life follow awaken_id, and from and msgId precede sid.
/// </summary>
internal class toc_fight_weapon_awaken_skill : toc_fight_base
{
    public int awaken_id;
    public int skill_id;
    public int life;
    public float[] pos;
    public int[] target_ids;

    public override string Typ
    {
        get
        {
            return "fight";
        }
    }

    public override string Key
    {
        get
        {
            return "weapon_awaken_skill";
        }
    }

    public override string Name
    {
        get
        {
            return "toc_fight_weapon_awaken_skill";
        }
    }

    public override int Id
    {
        get
        {
            return 262222;
        }
    }

    /// <summary>
    /// Both arrays are read with their own UInt16 counts, pos first and target_ids second.
    /// </summary>
    public override void Load(System.IO.BinaryReader br)
    {
        awaken_id = br.ReadInt32();
        skill_id = br.ReadInt32();
        life = br.ReadInt32();
        int __lenOfpos = br.ReadUInt16();
        float[] __posList = new float[__lenOfpos];
        for (int i = 0; i < __lenOfpos; i++)
        {
            __posList[i] = br.ReadSingle();
        }
        pos = __posList;
        int __lenOftarget_ids = br.ReadUInt16();
        int[] __target_idsList = new int[__lenOftarget_ids];
        for (int i = 0; i < __lenOftarget_ids; i++)
        {
            __target_idsList[i] = br.ReadInt32();
        }
        target_ids = __target_idsList;
        from = br.ReadInt32();
        msgId = br.ReadUInt32();
        sid = br.ReadUInt32();
    }
}

/// <summary>
/// Delivers equipment groups, each as a group_id and a fixed set of slot ids.
/// </summary>
internal class toc_fight_select_equip : toc_base
{
    public p_bag[] list;

    public override string Typ
    {
        get
        {
            return "fight";
        }
    }

    public override string Key
    {
        get
        {
            return "select_equip";
        }
    }

    public override string Name
    {
        get
        {
            return "toc_fight_select_equip";
        }
    }

    public override int Id
    {
        get
        {
            return 262225;
        }
    }

    /// <summary>
    /// Each bag is 18 ints, group_id plus 17 slot values, 72 bytes, so n bags take 2 + 72n bytes
    /// before sid.
    /// </summary>
    public override void Load(System.IO.BinaryReader br)
    {
        int __lenOflist = br.ReadUInt16();
        p_bag[] __listList = new p_bag[__lenOflist];
        for (int i = 0; i < __lenOflist; i++)
        {
            p_bag v;
            v = new p_bag();
            v.group_id = br.ReadInt32();
            // A fresh p_group_equip_list is built per bag, so bags never share a slot object.
            p_group_equip_list __equip_list;
            __equip_list = new p_group_equip_list();
            // Slot values are read in this fixed sequence, and any change to it must be matched on
            // the sending side.
            __equip_list.WEAPON1 = br.ReadInt32();
            __equip_list.WEAPON2 = br.ReadInt32();
            __equip_list.HELMET = br.ReadInt32();
            __equip_list.ARMOR = br.ReadInt32();
            __equip_list.ROLE = br.ReadInt32();
            __equip_list.SKILL = br.ReadInt32();
            __equip_list.EFFECT = br.ReadInt32();
            __equip_list.BOOTS = br.ReadInt32();
            __equip_list.DAGGER = br.ReadInt32();
            __equip_list.GRENADE = br.ReadInt32();
            __equip_list.FLASHBOMB = br.ReadInt32();
            __equip_list.CHIP01 = br.ReadInt32();
            __equip_list.CHIP02 = br.ReadInt32();
            __equip_list.CHIP03 = br.ReadInt32();
            __equip_list.CHIP04 = br.ReadInt32();
            __equip_list.CHIP05 = br.ReadInt32();
            __equip_list.CHIP06 = br.ReadInt32();
            v.equip_list = __equip_list;
            __listList[i] = v;
        }
        list = __listList;
        sid = br.ReadUInt32();
    }
}

/// <summary>
/// Carries a bare list of ints with no other payload.
/// </summary>
internal class toc_fight_select_zombie : toc_base
{
    public int[] zombies;

    public override string Typ
    {
        get
        {
            return "fight";
        }
    }

    public override string Key
    {
        get
        {
            return "select_zombie";
        }
    }

    public override string Name
    {
        get
        {
            return "toc_fight_select_zombie";
        }
    }

    public override int Id
    {
        get
        {
            return 262226;
        }
    }

    /// <summary>
    /// A zero count gives an empty zombies array followed directly by sid.
    /// </summary>
    public override void Load(System.IO.BinaryReader br)
    {
        int __lenOfzombies = br.ReadUInt16();
        int[] __zombiesList = new int[__lenOfzombies];
        for (int i = 0; i < __lenOfzombies; i++)
        {
            __zombiesList[i] = br.ReadInt32();
        }
        zombies = __zombiesList;
        sid = br.ReadUInt32();
    }
}

/// <summary>
/// Record read four fields at a time by toc_fight_actor_life.Load.
/// </summary>
internal class p_life_info
{
    public float life;
    public float life_max;
    public int recover_speed;
    public int recover_max_speed;
}

/// <summary>
/// Derives from toc_fight_base, so from and msgId are read after the payload.
/// </summary>
internal class toc_fight_actor_life : toc_fight_base
{
    public float life;
    public p_life_info[] life_info;
    public int add_life_speed;

    public override string Typ
    {
        get
        {
            return "fight";
        }
    }

    public override string Key
    {
        get
        {
            return "actor_life";
        }
    }

    public override string Name
    {
        get
        {
            return "toc_fight_actor_life";
        }
    }

    public override int Id
    {
        get
        {
            return 262227;
        }
    }

    /// <summary>
    /// The top-level life float is read before the list, and add_life_speed after it; each list
    /// entry is 16 bytes.
    /// </summary>
    public override void Load(System.IO.BinaryReader br)
    {
        life = br.ReadSingle();
        int __lenOflife_info = br.ReadUInt16();
        p_life_info[] __life_infoList = new p_life_info[__lenOflife_info];
        for (int i = 0; i < __lenOflife_info; i++)
        {
            p_life_info v;
            v = new p_life_info();
            v.life = br.ReadSingle();
            v.life_max = br.ReadSingle();
            v.recover_speed = br.ReadInt32();
            v.recover_max_speed = br.ReadInt32();
            __life_infoList[i] = v;
        }
        life_info = __life_infoList;
        add_life_speed = br.ReadInt32();
        from = br.ReadInt32();
        msgId = br.ReadUInt32();
        sid = br.ReadUInt32();
    }
}

/// <summary>
/// Carries one id and its list of buff entries.
/// </summary>
internal class toc_fight_actor_buff_list : toc_base
{
    public int id;
    public p_actor_buff_toc[] buff_list;

    public override string Typ
    {
        get
        {
            return "fight";
        }
    }

    public override string Key
    {
        get
        {
            return "actor_buff_list";
        }
    }

    public override string Name
    {
        get
        {
            return "toc_fight_actor_buff_list";
        }
    }

    public override int Id
    {
        get
        {
            return 262229;
        }
    }

    /// <summary>
    /// Each buff holds its own nested from_ids array, so entries vary in size.
    /// </summary>
    public override void Load(System.IO.BinaryReader br)
    {
        id = br.ReadInt32();
        int __lenOfbuff_list = br.ReadUInt16();
        p_actor_buff_toc[] __buff_listList = new p_actor_buff_toc[__lenOfbuff_list];
        for (int i = 0; i < __lenOfbuff_list; i++)
        {
            p_actor_buff_toc v;
            v = new p_actor_buff_toc();
            v.buff_id = br.ReadInt32();
            // The inner count uses the same UInt16 prefix; a buff with 2 from_ids takes 4 + 2 + 8
            // + 4 + 4 = 22 bytes.
            int __lenOffrom_ids = br.ReadUInt16();
            int[] __from_idsList = new int[__lenOffrom_ids];
            for (int j = 0; j < __lenOffrom_ids; j++)
            {
                __from_idsList[j] = br.ReadInt32();
            }
            v.from_ids = __from_idsList;
            // start_time and end_time come after from_ids, so they cannot be located until the
            // inner array is consumed.
            v.start_time = br.ReadInt32();
            v.end_time = br.ReadInt32();
            __buff_listList[i] = v;
        }
        buff_list = __buff_listList;
        sid = br.ReadUInt32();
    }
}

/// <summary>
/// Carries one id with a float array position.
/// </summary>
internal class toc_fight_actor_pos : toc_base
{
    public int id;
    public float[] pos;

    public override string Typ
    {
        get
        {
            return "fight";
        }
    }

    public override string Key
    {
        get
        {
            return "actor_pos";
        }
    }

    public override string Name
    {
        get
        {
            return "toc_fight_actor_pos";
        }
    }

    public override int Id
    {
        get
        {
            return 262230;
        }
    }

    /// <summary>
    /// id, then the UInt16 count and floats, then sid; a 3-float pos makes the message 4 + 2 + 12 +
    /// 4 = 22 bytes.
    /// </summary>
    public override void Load(System.IO.BinaryReader br)
    {
        id = br.ReadInt32();
        int __lenOfpos = br.ReadUInt16();
        float[] __posList = new float[__lenOfpos];
        for (int i = 0; i < __lenOfpos; i++)
        {
            __posList[i] = br.ReadSingle();
        }
        pos = __posList;
        sid = br.ReadUInt32();
    }
}
