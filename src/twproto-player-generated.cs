/*
 * Reads "player" messages sent by the server out of a BinaryReader into plain objects, and writes
 * one message going the other way through a BinaryWriter. Each toc_ class returns constant Typ,
 * Key, Name and Id values. Its Load reads fields in a fixed sequence: each list starts with a
 * 16-bit unsigned count followed by that many records, and the inherited sid is always read last.
 * The tos_ class mirrors this in Save, writing a count, the elements and then sid. The read order
 * is the wire layout, so moving or dropping one read shifts every later field.
 */
using System.IO;

/// <summary>
/// Holds the recharge associator entries carried by one message. An empty list arrives as a zero
/// count and loads as a zero-length array, not null.
/// </summary>
internal class toc_player_recharge_associator_info : toc_base
{
    public p_recharge_associator_info[] recharge_associator_info;

    public override string Typ
    {
        get
        {
            return "player";
        }
    }

    public override string Key
    {
        get
        {
            return "recharge_associator_info";
        }
    }

    public override string Name
    {
        get
        {
            return "toc_player_recharge_associator_info";
        }
    }

    public override int Id
    {
        get
        {
            // Typ, Key, Name and Id are constants in every class here, and Name always equals the
            // class name.
            return 131138;
        }
    }

    /// <summary>
    /// Reads a ushort count and then two Int32 values per entry, associator_type before
    /// associator_guarantee. For example, a count of 2 consumes 2 + 2×8 + 4 (sid) = 22 bytes.
    /// </summary>
    public override void Load(BinaryReader br)
    {
        ushort num = br.ReadUInt16();
        this.recharge_associator_info = new p_recharge_associator_info[(int)num];
        for (int i = 0; i < (int)num; i++)
        {
            this.recharge_associator_info[i] = new p_recharge_associator_info();
            this.recharge_associator_info[i].associator_type = br.ReadInt32();
            this.recharge_associator_info[i].associator_guarantee = br.ReadInt32();
        }
        this.sid = br.ReadUInt32();
    }
}

/// <summary>
/// Lottery player record shared by three messages below, each of which reads it in the same order:
/// Int64 uid, string name, Int32 reward_id, Int32 award_amount.
/// </summary>
public class p_lottery_player
{
    public long uid;

    public string name;

    public int reward_id;

    public int award_amount;
}

internal class toc_player_lottery : toc_base
{
    public int[] reward_id_list;

    public p_lottery_player top_player;

    public int award_amount;

    public int free_times;

    public int free_cd;

    public override string Typ
    {
        get
        {
            return "player";
        }
    }

    public override string Key
    {
        get
        {
            return "lottery";
        }
    }

    public override string Name
    {
        get
        {
            return "toc_player_lottery";
        }
    }

    public override int Id
    {
        get
        {
            return 131140;
        }
    }

    /// <summary>
    /// Reads the reward id list, then one embedded p_lottery_player with no count prefix, then
    /// three message-level Int32 values and sid. After Load, top_player is always a new object and
    /// is never null.
    /// </summary>
    public override void Load(BinaryReader br)
    {
        ushort num = br.ReadUInt16();
        this.reward_id_list = new int[(int)num];
        for (int i = 0; i < (int)num; i++)
        {
            this.reward_id_list[i] = br.ReadInt32();
        }
        this.top_player = new p_lottery_player();
        this.top_player.uid = br.ReadInt64();
        this.top_player.name = toc_base.LoadString(br);
        this.top_player.reward_id = br.ReadInt32();
        this.top_player.award_amount = br.ReadInt32();
        // This is the message's own award_amount and is read after top_player.award_amount, so the
        // two values sit next to each other on the wire and must not be swapped.
        this.award_amount = br.ReadInt32();
        this.free_times = br.ReadInt32();
        this.free_cd = br.ReadInt32();
        this.sid = br.ReadUInt32();
    }
}

internal class toc_player_get_lottery_rank : toc_base
{
    public p_lottery_player[] player_list;

    public override string Typ
    {
        get
        {
            return "player";
        }
    }

    public override string Key
    {
        get
        {
            return "get_lottery_rank";
        }
    }

    public override string Name
    {
        get
        {
            return "toc_player_get_lottery_rank";
        }
    }

    public override int Id
    {
        get
        {
            return 131141;
        }
    }

    /// <summary>
    /// Each rank entry uses the same four-field p_lottery_player layout as
    /// toc_player_lottery.top_player. The count is a ushort, so at most 65535 entries can arrive.
    /// </summary>
    public override void Load(BinaryReader br)
    {
        ushort num = br.ReadUInt16();
        this.player_list = new p_lottery_player[(int)num];
        for (int i = 0; i < (int)num; i++)
        {
            this.player_list[i] = new p_lottery_player();
            this.player_list[i].uid = br.ReadInt64();
            this.player_list[i].name = toc_base.LoadString(br);
            this.player_list[i].reward_id = br.ReadInt32();
            this.player_list[i].award_amount = br.ReadInt32();
        }
        this.sid = br.ReadUInt32();
    }
}

internal class toc_player_lottery_message : toc_base
{
    public p_lottery_player player;

    public override string Typ
    {
        get
        {
            return "player";
        }
    }

    public override string Key
    {
        get
        {
            return "lottery_message";
        }
    }

    public override string Name
    {
        get
        {
            return "toc_player_lottery_message";
        }
    }

    public override int Id
    {
        get
        {
            return 131142;
        }
    }

    public override void Load(BinaryReader br)
    {
        // A single player record with no count prefix, followed directly by sid.
        this.player = new p_lottery_player();
        this.player.uid = br.ReadInt64();
        this.player.name = toc_base.LoadString(br);
        this.player.reward_id = br.ReadInt32();
        this.player.award_amount = br.ReadInt32();
        this.sid = br.ReadUInt32();
    }
}

internal class toc_player_new_lottery : toc_base
{
    public int lottery_type;

    public int time;

    public ItemInfo[] items;

    public int point;

    public int buy_cnt;

    public int current_lottery_times;

    public int[] reward_id;

    public override string Typ
    {
        get
        {
            return "player";
        }
    }

    public override string Key
    {
        get
        {
            return "new_lottery";
        }
    }

    public override string Name
    {
        get
        {
            return "toc_player_new_lottery";
        }
    }

    public override int Id
    {
        get
        {
            return 131143;
        }
    }

    /// <summary>
    /// Interleaves scalars with two counted lists: two Int32 values, the items, three Int32 values,
    /// then the reward ids. With one item and three reward ids it consumes 4+4+2+12+4+4+4+2+12+4 =
    /// 52 bytes.
    /// </summary>
    public override void Load(BinaryReader br)
    {
        lottery_type = br.ReadInt32();
        time = br.ReadInt32();
        ushort itemCount = br.ReadUInt16();
        items = new ItemInfo[(int)itemCount];
        for (int i = 0; i < (int)itemCount; i++)
        {
            items[i] = new ItemInfo();
            items[i].ID = br.ReadInt32();
            items[i].cnt = br.ReadInt32();
            // The day value is read with ReadSingle, a 4-byte float. The exchange_points records
            // further down read their days field as an Int32 instead, so the two item layouts are
            // not interchangeable.
            items[i].day = br.ReadSingle();
        }
        point = br.ReadInt32();
        buy_cnt = br.ReadInt32();
        current_lottery_times = br.ReadInt32();
        ushort rewardIdCount = br.ReadUInt16();
        reward_id = new int[(int)rewardIdCount];
        for (int j = 0; j < (int)rewardIdCount; j++)
        {
            // Each reward id takes one Int32. A zero count skips the loop and leaves an empty
            // array.
            reward_id[j] = br.ReadInt32();
        }
        sid = br.ReadUInt32();
    }
}

internal class toc_player_channel_list : toc_base
{
    public p_channel_info[] channels;

    public override string Typ
    {
        get
        {
            return "player";
        }
    }

    public override string Key
    {
        get
        {
            return "channel_list";
        }
    }

    public override string Name
    {
        get
        {
            return "toc_player_channel_list";
        }
    }

    public override int Id
    {
        get
        {
            return 131145;
        }
    }

    /// <summary>
    /// Each channel holds three strings between its Int32 id and its two trailing Int32 counters.
    /// Because strings vary in length, the position of player_cnt depends on each LoadString call
    /// consuming exactly its own string.
    /// </summary>
    public override void Load(BinaryReader br)
    {
        ushort num = br.ReadUInt16();
        this.channels = new p_channel_info[(int)num];
        for (int i = 0; i < (int)num; i++)
        {
            this.channels[i] = new p_channel_info();
            this.channels[i].id = br.ReadInt32();
            this.channels[i].typ = toc_base.LoadString(br);
            this.channels[i].subtyp = toc_base.LoadString(br);
            this.channels[i].name = toc_base.LoadString(br);
            this.channels[i].player_cnt = br.ReadInt32();
            this.channels[i].player_max = br.ReadInt32();
        }
        this.sid = br.ReadUInt32();
    }
}

internal class toc_player_exchange_points : toc_base
{
    public p_item_info_toc[] item_list;

    public override string Typ
    {
        get
        {
            return "player";
        }
    }

    public override string Key
    {
        get
        {
            return "exchange_points";
        }
    }

    public override string Name
    {
        get
        {
            return "toc_player_exchange_points";
        }
    }

    public override int Id
    {
        get
        {
            return 131146;
        }
    }

    /// <summary>
    /// Each item is three Int32 values: item_id, item_cnt and days, so every entry takes 12 bytes.
    /// </summary>
    public override void Load(BinaryReader br)
    {
        ushort num = br.ReadUInt16();
        this.item_list = new p_item_info_toc[(int)num];
        for (int i = 0; i < (int)num; i++)
        {
            this.item_list[i] = new p_item_info_toc();
            this.item_list[i].item_id = br.ReadInt32();
            this.item_list[i].item_cnt = br.ReadInt32();
            this.item_list[i].days = br.ReadInt32();
        }
        this.sid = br.ReadUInt32();
    }
}

public class p_event
{
    public int id;

    public int status;

    public int extend;
}

internal class toc_player_event_list : toc_base
{
    public p_event[] events;

    public ItemInfo[] items;

    public override string Typ
    {
        get
        {
            return "player";
        }
    }

    public override string Key
    {
        get
        {
            return "event_list";
        }
    }

    public override string Name
    {
        get
        {
            return "toc_player_event_list";
        }
    }

    public override int Id
    {
        get
        {
            return 131147;
        }
    }

    /// <summary>
    /// Reads two independent lists, each with its own ushort count, events first and then items. A
    /// count of zero for either list still yields an empty array.
    /// </summary>
    public override void Load(BinaryReader br)
    {
        ushort eventCount = br.ReadUInt16();
        this.events = new p_event[(int)eventCount];
        for (int i = 0; i < (int)eventCount; i++)
        {
            this.events[i] = new p_event();
            // The event fields are read in the order id, status, extend, at 12 bytes per event.
            this.events[i].id = br.ReadInt32();
            this.events[i].status = br.ReadInt32();
            this.events[i].extend = br.ReadInt32();
        }
        ushort itemCount = br.ReadUInt16();
        this.items = new ItemInfo[(int)itemCount];
        for (int j = 0; j < (int)itemCount; j++)
        {
            this.items[j] = new ItemInfo();
            this.items[j].ID = br.ReadInt32();
            this.items[j].cnt = br.ReadInt32();
            // The same ItemInfo layout as in toc_player_new_lottery: Int32 ID, Int32 cnt, Single
            // day.
            this.items[j].day = br.ReadSingle();
        }
        this.sid = br.ReadUInt32();
    }
}
/// <summary>
/// Friend record read identically by four Load methods below: Int64 player_id, name, six Int32
/// values, nick_name, a one-byte bool, then vip_level and head_frame_id. Apart from the two
/// strings, each entry takes 41 bytes.
/// </summary>
public class p_friend_data
{
    public long player_id;

    public string name;

    public int sex;

    public int icon;

    public int honor;

    public int level;

    public int handle;

    public int logout_time;

    public string nick_name;

    public bool fight;

    /// <summary>
    /// vip_level and head_frame_id carry NORVINOSerialize(0, false), but every Load in this file
    /// reads both of them unconditionally after fight.
    /// </summary>
    [global::졶.NORVINOSerialize(0, false)]
    public int vip_level;

    [global::졶.NORVINOSerialize(0, false)]
    public int head_frame_id;
}

internal class toc_player_friend_rcmnd_list : toc_base
{
    public p_friend_data[] list;

    public override string Typ
    {
        get
        {
            return "player";
        }
    }

    public override string Key
    {
        get
        {
            return "friend_rcmnd_list";
        }
    }

    public override string Name
    {
        get
        {
            return "toc_player_friend_rcmnd_list";
        }
    }

    public override int Id
    {
        get
        {
            return 131150;
        }
    }

    /// <summary>
    /// Uses the same twelve-field sequence as toc_player_friend_data and toc_player_friend_msg. A
    /// change to the p_friend_data layout has to be repeated in all four copies of this read
    /// sequence.
    /// </summary>
    public override void Load(BinaryReader br)
    {
        ushort num = br.ReadUInt16();
        this.list = new p_friend_data[(int)num];
        for (int i = 0; i < (int)num; i++)
        {
            this.list[i] = new p_friend_data();
            this.list[i].player_id = br.ReadInt64();
            this.list[i].name = toc_base.LoadString(br);
            this.list[i].sex = br.ReadInt32();
            this.list[i].icon = br.ReadInt32();
            this.list[i].honor = br.ReadInt32();
            this.list[i].level = br.ReadInt32();
            this.list[i].handle = br.ReadInt32();
            this.list[i].logout_time = br.ReadInt32();
            this.list[i].nick_name = toc_base.LoadString(br);
            // ReadBoolean consumes a single byte, and any non-zero byte reads as true.
            this.list[i].fight = br.ReadBoolean();
            this.list[i].vip_level = br.ReadInt32();
            this.list[i].head_frame_id = br.ReadInt32();
        }
        this.sid = br.ReadUInt32();
    }
}

internal class toc_player_friend_data : toc_base
{
    public p_friend_data[] friend_list;

    public p_friend_data[] fans_list;

    public p_friend_data[] black_list;

    public int total_friends_count;

    public int total_fans_count;

    public int total_black_cnt;

    public override string Typ
    {
        get
        {
            return "player";
        }
    }

    public override string Key
    {
        get
        {
            return "friend_data";
        }
    }

    public override string Name
    {
        get
        {
            return "toc_player_friend_data";
        }
    }

    public override int Id
    {
        get
        {
            return 131151;
        }
    }

    /// <summary>
    /// Reads three counted friend lists in the fixed order friends, fans, black list. It then reads
    /// three separate Int32 totals that come from the stream and are not computed from the array
    /// lengths, so a total can differ from the number of entries loaded.
    /// </summary>
    public override void Load(BinaryReader br)
    {
        ushort friendCount = br.ReadUInt16();
        this.friend_list = new p_friend_data[(int)friendCount];
        for (int i = 0; i < (int)friendCount; i++)
        {
            this.friend_list[i] = new p_friend_data();
            this.friend_list[i].player_id = br.ReadInt64();
            this.friend_list[i].name = toc_base.LoadString(br);
            this.friend_list[i].sex = br.ReadInt32();
            this.friend_list[i].icon = br.ReadInt32();
            this.friend_list[i].honor = br.ReadInt32();
            this.friend_list[i].level = br.ReadInt32();
            this.friend_list[i].handle = br.ReadInt32();
            this.friend_list[i].logout_time = br.ReadInt32();
            this.friend_list[i].nick_name = toc_base.LoadString(br);
            this.friend_list[i].fight = br.ReadBoolean();
            this.friend_list[i].vip_level = br.ReadInt32();
            this.friend_list[i].head_frame_id = br.ReadInt32();
        }
        // The fan list's count starts right after the last friend entry, so any mismatch in the
        // friend layout misreads this count and everything after it.
        ushort fanCount = br.ReadUInt16();
        this.fans_list = new p_friend_data[(int)fanCount];
        for (int j = 0; j < (int)fanCount; j++)
        {
            this.fans_list[j] = new p_friend_data();
            this.fans_list[j].player_id = br.ReadInt64();
            this.fans_list[j].name = toc_base.LoadString(br);
            this.fans_list[j].sex = br.ReadInt32();
            this.fans_list[j].icon = br.ReadInt32();
            this.fans_list[j].honor = br.ReadInt32();
            this.fans_list[j].level = br.ReadInt32();
            this.fans_list[j].handle = br.ReadInt32();
            this.fans_list[j].logout_time = br.ReadInt32();
            this.fans_list[j].nick_name = toc_base.LoadString(br);
            this.fans_list[j].fight = br.ReadBoolean();
            this.fans_list[j].vip_level = br.ReadInt32();
            this.fans_list[j].head_frame_id = br.ReadInt32();
        }
        ushort blackCount = br.ReadUInt16();
        this.black_list = new p_friend_data[(int)blackCount];
        for (int k = 0; k < (int)blackCount; k++)
        {
            this.black_list[k] = new p_friend_data();
            this.black_list[k].player_id = br.ReadInt64();
            this.black_list[k].name = toc_base.LoadString(br);
            this.black_list[k].sex = br.ReadInt32();
            this.black_list[k].icon = br.ReadInt32();
            this.black_list[k].honor = br.ReadInt32();
            this.black_list[k].level = br.ReadInt32();
            this.black_list[k].handle = br.ReadInt32();
            this.black_list[k].logout_time = br.ReadInt32();
            this.black_list[k].nick_name = toc_base.LoadString(br);
            this.black_list[k].fight = br.ReadBoolean();
            this.black_list[k].vip_level = br.ReadInt32();
            this.black_list[k].head_frame_id = br.ReadInt32();
        }
        // These totals are Int32 values, while the list counts above are ushort, so a total can
        // exceed 65535 even though a list cannot.
        this.total_friends_count = br.ReadInt32();
        this.total_fans_count = br.ReadInt32();
        this.total_black_cnt = br.ReadInt32();
        this.sid = br.ReadUInt32();
    }
}

internal class toc_player_friend_msg : toc_base
{
    public string type;

    public p_friend_data friend_data;

    public override string Typ
    {
        get
        {
            return "player";
        }
    }

    public override string Key
    {
        get
        {
            return "friend_msg";
        }
    }

    public override string Name
    {
        get
        {
            return "toc_player_friend_msg";
        }
    }

    public override int Id
    {
        get
        {
            return 131152;
        }
    }

    public override void Load(BinaryReader br)
    {
        // The type string comes before the friend record, and the record has no count prefix.
        this.type = toc_base.LoadString(br);
        this.friend_data = new p_friend_data();
        this.friend_data.player_id = br.ReadInt64();
        this.friend_data.name = toc_base.LoadString(br);
        this.friend_data.sex = br.ReadInt32();
        this.friend_data.icon = br.ReadInt32();
        this.friend_data.honor = br.ReadInt32();
        this.friend_data.level = br.ReadInt32();
        this.friend_data.handle = br.ReadInt32();
        this.friend_data.logout_time = br.ReadInt32();
        this.friend_data.nick_name = toc_base.LoadString(br);
        this.friend_data.fight = br.ReadBoolean();
        this.friend_data.vip_level = br.ReadInt32();
        this.friend_data.head_frame_id = br.ReadInt32();
        this.sid = br.ReadUInt32();
    }
}

/// <summary>
/// Client-to-server request carrying the weapon uids, written as a ushort count and then one Int32
/// per uid.
/// </summary>
internal class tos_player_repair_weapons : tos_base
{
    public int[] weapon_uids;

    public override string Typ
    {
        get
        {
            return "player";
        }
    }

    public override string Key
    {
        get
        {
            return "repair_weapons";
        }
    }

    public override string Name
    {
        get
        {
            return "tos_player_repair_weapons";
        }
    }

    public override int Id
    {
        get
        {
            return 131162;
        }
    }

    public override void Save(BinaryWriter bw)
    {
        int[] array = this.weapon_uids;
        // Assert receives the null condition before array.Length is dereferenced on the next line.
        // It also receives the 32767 upper bound, which is below the 65535 that the ushort cast
        // itself could hold.
        tos_base.Assert(array != null, "null value: this.weapon_uids", (object)null);
        tos_base.Assert(array.Length <= 32767, "this.weapon_uids length out of range:", (object)array.Length);
        // With three uids, Save writes 2 + 3×4 + the sid bytes, matching the count-then-elements
        // shape that the toc Load methods read.
        bw.Write((ushort)array.Length);
        for (int i = 0; i < array.Length; i++)
        {
            bw.Write(array[i]);
        }
        // sid is written last, in the same trailing position where every Load in this file reads
        // it.
        bw.Write(this.sid);
    }
}
