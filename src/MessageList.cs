/// <summary>
/// Binary messages for the "player" group. Each toc_ class decodes a payload from a BinaryReader in
/// Load, and tos_player_edit_zone encodes one into a BinaryWriter in Save. Every message returns
/// "player" from Typ, plus its own Key, a Name equal to its class name, and a numeric Id. A list is
/// framed as a ushort element count followed by each element's fields in declaration order, and
/// every payload ends with the uint32 sid. No tags or lengths separate the values, so each read
/// order must match the writer's order field for field.
/// </summary>
public class p_mall_record
{
    public int mall_id;
    public int amount;
}
/// <summary>
/// Decodes a list of mall_id/amount pairs. On the wire each record takes 8 bytes after the 2-byte
/// count, so 3 records occupy 2 + 24 bytes before the 4-byte sid.
/// </summary>
class toc_player_mall_record : toc_base//131167
{
    public p_mall_record[] p_record;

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
            return "mall_record";
        }
    }

    public override string Name
    {
        get
        {
            return "toc_player_mall_record";
        }
    }

    public override int Id
    {
        get
        {
            return 131167;
        }
    }

    /// <summary>
    /// The count is unsigned, so it is never negative and allocates at most 65535 records. A count
    /// of 0 yields an empty array, not null.
    /// </summary>
    public override void Load(System.IO.BinaryReader br)
    {
        ushort _g1_sz = br.ReadUInt16();
        var ary1 = new p_mall_record[_g1_sz];
        for (int idx2 = 0; idx2 < _g1_sz; idx2++)
        {
            var record = new p_mall_record();
            record.mall_id = br.ReadInt32();
            record.amount = br.ReadInt32();
            ary1[idx2] = record;
        }
        // p_record is assigned only after the loop finishes. If the stream ends early,
        // BinaryReader throws EndOfStreamException and any array the field held before stays in
        // place.
        p_record = ary1;
        // sid is not declared in this class, so it comes from toc_base. It is always the last
        // value read, so it must follow every other field in the payload.
        sid = br.ReadUInt32();
    }
}

public class p_zone_info_item
{
    public string key;
    public string value;
}
/// <summary>
/// Decodes key/value string pairs. It uses the same p_zone_info_item type that tos_player_edit_zone
/// writes, so both sides keep key before value.
/// </summary>
class toc_player_get_zone_info : toc_base//131169
{
    public p_zone_info_item[] p_zone_info;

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
            return "get_zone_info";
        }
    }

    public override string Name
    {
        get
        {
            return "toc_player_get_zone_info";
        }
    }

    public override int Id
    {
        get
        {
            return 131169;
        }
    }

    public override void Load(System.IO.BinaryReader br)
    {
        ushort _g1_sz = br.ReadUInt16();
        var ary1 = new p_zone_info_item[_g1_sz];
        for (int idx2 = 0; idx2 < _g1_sz; idx2++)
        {
            var item = new p_zone_info_item();
            // LoadString comes from the base class. It must consume exactly the bytes SaveString
            // produces, or value and every later field will be misread.
            item.key = LoadString(br);
            item.value = LoadString(br);
            ary1[idx2] = item;
        }
        p_zone_info = ary1;
        sid = br.ReadUInt32();
    }
}
/// <summary>
/// Encodes zone key/value pairs as the mirror image of toc_player_get_zone_info.Load: a ushort
/// count, key then value per item, then sid.
/// </summary>
class tos_player_edit_zone : tos_base//131170
{
    public p_zone_info_item[] p_zone_info;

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
            return "edit_zone";
        }
    }

    public override string Name
    {
        get
        {
            return "tos_player_edit_zone";
        }
    }

    public override int Id
    {
        get
        {
            return 131170;
        }
    }

    /// <summary>
    /// The checks run before the count is written, with the array checked first and each item
    /// checked just before its strings. For two items, the output is the count 2 as two
    /// little-endian bytes, then key0, value0, key1, value1, then sid.
    /// </summary>
    public override void Save(System.IO.BinaryWriter bw)
    {
        var ary1 = p_zone_info;
        // The array is read into a local once, so the null check, the length check and the loop
        // all see the same array even if the field is reassigned meanwhile.
        Assert(ary1 != null, "null value: this.p_zone_info");
        // The limit is 32767 although the ushort count written next can hold up to 65535. Writers
        // must keep the list within the smaller bound.
        Assert(ary1.Length <= 32767, "this.p_zone_info length out of range:", ary1.Length);
        bw.Write((ushort)ary1.Length);
        for (int idx2 = 0; idx2 < ary1.Length; idx2++)
        {
            var item = ary1[idx2];
            // Each element is checked just before its strings are written. By then the count and
            // any earlier items have already reached the writer.
            Assert(item != null, "null value: ary1[idx2]");
            SaveString(bw, item.key);
            SaveString(bw, item.value);
        }
        // The sid written here must be set before calling Save, because it closes the payload.
        bw.Write(sid);
    }
}

public class p_achievement
{
    public int id;
    public int val;
    public int stat;
}
/// <summary>
/// Reads one achievement list and three int lists, each with its own ushort count. achieve_point is
/// a lone int32 read between the second and third int lists, not after them.
/// </summary>
class toc_player_achievement_data : toc_base//131171
{
    public p_achievement[] achieve_list;
    public int[] achieve_chenghao_list;
    public int[] achieve_head_icon_list;
    public int achieve_point;
    public int[] level_rewarded;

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
            return "achievement_data";
        }
    }

    public override string Name
    {
        get
        {
            return "toc_player_achievement_data";
        }
    }

    public override int Id
    {
        get
        {
            return 131171;
        }
    }

    /// <summary>
    /// Example layout: 1 achievement, 0 chenghao ids, 2 head icons and 0 level rewards read as
    /// 2+12, 2, 2+8, 4, 2 bytes, followed by the 4-byte sid.
    /// </summary>
    public override void Load(System.IO.BinaryReader br)
    {
        ushort _g1_sz = br.ReadUInt16();
        var ary1 = new p_achievement[_g1_sz];
        for (int idx2 = 0; idx2 < _g1_sz; idx2++)
        {
            var achievement = new p_achievement();
            achievement.id = br.ReadInt32();
            achievement.val = br.ReadInt32();
            achievement.stat = br.ReadInt32();
            ary1[idx2] = achievement;
        }
        achieve_list = ary1;
        ushort _g4_sz = br.ReadUInt16();
        var ary4 = new int[_g4_sz];
        for (int idx5 = 0; idx5 < _g4_sz; idx5++)
            ary4[idx5] = br.ReadInt32();
        achieve_chenghao_list = ary4;
        ushort _g6_sz = br.ReadUInt16();
        var ary6 = new int[_g6_sz];
        for (int idx7 = 0; idx7 < _g6_sz; idx7++)
            ary6[idx7] = br.ReadInt32();
        achieve_head_icon_list = ary6;
        // achieve_point has no count prefix. Moving this read would shift level_rewarded and sid.
        achieve_point = br.ReadInt32();
        ushort _g7_sz = br.ReadUInt16();
        var ary7 = new int[_g7_sz];
        for (int idx8 = 0; idx8 < _g7_sz; idx8++)
            ary7[idx8] = br.ReadInt32();
        level_rewarded = ary7;
        sid = br.ReadUInt32();
    }
}

public class p_achieve_add_item
{
    public string tag;
    public int val;
}
/// <summary>
/// Decodes pairs of a string tag and an int value.
/// </summary>
class toc_player_achieve_add : toc_base//131173
{
    public p_achieve_add_item[] item_add_list;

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
            return "achieve_add";
        }
    }

    public override string Name
    {
        get
        {
            return "toc_player_achieve_add";
        }
    }

    public override int Id
    {
        get
        {
            return 131173;
        }
    }

    public override void Load(System.IO.BinaryReader br)
    {
        ushort _g1_sz = br.ReadUInt16();
        var ary1 = new p_achieve_add_item[_g1_sz];
        for (int idx2 = 0; idx2 < _g1_sz; idx2++)
        {
            var item = new p_achieve_add_item();
            item.tag = LoadString(br);
            item.val = br.ReadInt32();
            ary1[idx2] = item;
        }
        item_add_list = ary1;
        sid = br.ReadUInt32();
    }
}

public class p_survival_type_data
{
    public string type;
    public int top_level;
}
/// <summary>
/// Reads daily_reward_cnt before the type list, which is the reverse of the list-first order used
/// by most messages here.
/// </summary>
class toc_player_survival_data : toc_base//131178
{
    public int daily_reward_cnt;
    public p_survival_type_data[] types_data;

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
            return "survival_data";
        }
    }

    public override string Name
    {
        get
        {
            return "toc_player_survival_data";
        }
    }

    public override int Id
    {
        get
        {
            return 131178;
        }
    }

    /// <summary>
    /// Each list element holds a length-framed string followed by an int32. The 4-byte top_level
    /// read therefore depends on LoadString stopping exactly at the string's end.
    /// </summary>
    public override void Load(System.IO.BinaryReader br)
    {
        daily_reward_cnt = br.ReadInt32();
        ushort _g1_sz = br.ReadUInt16();
        var ary1 = new p_survival_type_data[_g1_sz];
        for (int idx2 = 0; idx2 < _g1_sz; idx2++)
        {
            var typeData = new p_survival_type_data();
            typeData.type = LoadString(br);
            typeData.top_level = br.ReadInt32();
            ary1[idx2] = typeData;
        }
        types_data = ary1;
        sid = br.ReadUInt32();
    }
}

/// <summary>
/// One entry of toc_player_eventlist. Load reads progress, total and reward unconditionally,
/// whether or not their attribute is present.
/// </summary>
public class p_player_event
{
    public int id;
    public bool open;
    [global::졶.NORVINOSerialize(0, false)]
    public int progress;
    [global::졶.NORVINOSerialize(0, false)]
    public int total;
    [global::졶.NORVINOSerialize(0, false)]
    public int reward;
}
/// <summary>
/// Each event occupies 17 bytes: the int32 id, one byte for open, then three int32 values.
/// </summary>
class toc_player_eventlist : toc_base//131179
{
    public p_player_event[] list;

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
            return "eventlist";
        }
    }

    public override string Name
    {
        get
        {
            return "toc_player_eventlist";
        }
    }

    public override int Id
    {
        get
        {
            return 131179;
        }
    }

    public override void Load(System.IO.BinaryReader br)
    {
        ushort _g1_sz = br.ReadUInt16();
        var ary1 = new p_player_event[_g1_sz];
        for (int idx2 = 0; idx2 < _g1_sz; idx2++)
        {
            var playerEvent = new p_player_event();
            playerEvent.id = br.ReadInt32();
            // ReadBoolean consumes one byte and returns false only for 0, so any nonzero byte sets
            // open to true.
            playerEvent.open = br.ReadBoolean();
            playerEvent.progress = br.ReadInt32();
            playerEvent.total = br.ReadInt32();
            playerEvent.reward = br.ReadInt32();
            ary1[idx2] = playerEvent;
        }
        list = ary1;
        sid = br.ReadUInt32();
    }
}

public class p_mission_data_toc
{
    public int id;
    public int status;
    public int progress;
}
/// <summary>
/// Decodes the full mission list. Each entry holds three int32 values, so n missions take 2 + 12n
/// bytes before sid.
/// </summary>
class toc_player_mission_data : toc_base//131183
{
    public p_mission_data_toc[] missions;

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
            return "mission_data";
        }
    }

    public override string Name
    {
        get
        {
            return "toc_player_mission_data";
        }
    }

    public override int Id
    {
        get
        {
            return 131183;
        }
    }

    public override void Load(System.IO.BinaryReader br)
    {
        ushort _g1_sz = br.ReadUInt16();
        var ary1 = new p_mission_data_toc[_g1_sz];
        for (int idx2 = 0; idx2 < _g1_sz; idx2++)
        {
            var missionData = new p_mission_data_toc();
            missionData.id = br.ReadInt32();
            missionData.status = br.ReadInt32();
            missionData.progress = br.ReadInt32();
            ary1[idx2] = missionData;
        }
        missions = ary1;
        sid = br.ReadUInt32();
    }
}
/// <summary>
/// Carries a single mission rather than a list, with no count prefix and no null marker. The
/// mission is always present and always built fresh.
/// </summary>
class toc_player_modify_mission : toc_base//131184
{
    public string type;
    public p_mission_data_toc mission;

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
            return "modify_mission";
        }
    }

    public override string Name
    {
        get
        {
            return "toc_player_modify_mission";
        }
    }

    public override int Id
    {
        get
        {
            return 131184;
        }
    }

    /// <summary>
    /// Reads the type string first. The mission's id, status and progress follow in the same order
    /// toc_player_mission_data uses for its entries.
    /// </summary>
    public override void Load(System.IO.BinaryReader br)
    {
        type = LoadString(br);
        var missionData = new p_mission_data_toc();
        missionData.id = br.ReadInt32();
        missionData.status = br.ReadInt32();
        missionData.progress = br.ReadInt32();
        mission = missionData;
        sid = br.ReadUInt32();
    }
}
/// <summary>
/// Decodes offline chat entries. Each entry mixes int32 values, an int64 sender and four strings,
/// so its byte size varies with the string lengths.
/// </summary>
class toc_player_offline_chat_msg : toc_base//131186
{
    public class offline_msg
    {
        public int channel;
        /// <summary>
        /// from is read as a 64-bit value, unlike the other numeric fields, which are int32.
        /// </summary>
        public long from;
        public string msg;
        public int icon;
        public string name;
        public int sex;
        public int level;
        public int time;
        public string area;
        public string nick_name;
        [global::졶.NORVINOSerialize(0, false)]
        public int vip_level;
        [global::졶.NORVINOSerialize(0, false)]
        public int head_frame_id;
    }

    public offline_msg[] list;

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
            return "offline_chat_msg";
        }
    }

    public override string Name
    {
        get
        {
            return "toc_player_offline_chat_msg";
        }
    }

    public override int Id
    {
        get
        {
            return 131186;
        }
    }

    /// <summary>
    /// The field order here must match offline_msg exactly. vip_level and head_frame_id are read
    /// last in every entry, and the list is followed only by sid.
    /// </summary>
    public override void Load(System.IO.BinaryReader br)
    {
        ushort _g3_sz = br.ReadUInt16();
        var ary3 = new offline_msg[_g3_sz];
        for (int idx4 = 0; idx4 < _g3_sz; idx4++)
        {
            var offlineMsg = new offline_msg();
            offlineMsg.channel = br.ReadInt32();
            offlineMsg.from = br.ReadInt64();
            offlineMsg.msg = LoadString(br);
            offlineMsg.icon = br.ReadInt32();
            offlineMsg.name = LoadString(br);
            offlineMsg.sex = br.ReadInt32();
            offlineMsg.level = br.ReadInt32();
            offlineMsg.time = br.ReadInt32();
            offlineMsg.area = LoadString(br);
            offlineMsg.nick_name = LoadString(br);
            offlineMsg.vip_level = br.ReadInt32();
            offlineMsg.head_frame_id = br.ReadInt32();
            ary3[idx4] = offlineMsg;
        }
        list = ary3;
        sid = br.ReadUInt32();
    }
}
/// <summary>
/// An item entry with an id, a count and a days value. toc_player_use_giftbag reads it as three
/// consecutive int32 values.
/// </summary>
public class p_item_info_toc
{
    public int item_id;
    public int item_cnt;
    public int days;
}
/// <summary>
/// Reads giftbag_id, then the item list it yields, then sid.
/// </summary>
class toc_player_use_giftbag : toc_base//131191
{
    public int giftbag_id;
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
            return "use_giftbag";
        }
    }

    public override string Name
    {
        get
        {
            return "toc_player_use_giftbag";
        }
    }

    public override int Id
    {
        get
        {
            return 131191;
        }
    }

    public override void Load(System.IO.BinaryReader br)
    {
        giftbag_id = br.ReadInt32();
        ushort _g1_sz = br.ReadUInt16();
        var ary1 = new p_item_info_toc[_g1_sz];
        for (int idx2 = 0; idx2 < _g1_sz; idx2++)
        {
            var itemInfo = new p_item_info_toc();
            itemInfo.item_id = br.ReadInt32();
            itemInfo.item_cnt = br.ReadInt32();
            itemInfo.days = br.ReadInt32();
            ary1[idx2] = itemInfo;
        }
        item_list = ary1;
        sid = br.ReadUInt32();
    }
}
/// <summary>
/// Reads the stage list before max_stage. max_stage is a separate int32 and is not derived from the
/// list.
/// </summary>
class toc_player_stage_survival_data : toc_base//131193
{
    public class stage_survival_info
    {
        public int stage_id;
        public int best_star;
    }

    public stage_survival_info[] list;
    public int max_stage;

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
            return "stage_survival_data";
        }
    }

    public override string Name
    {
        get
        {
            return "toc_player_stage_survival_data";
        }
    }

    public override int Id
    {
        get
        {
            return 131193;
        }
    }

    /// <summary>
    /// Each stage entry is 8 bytes, so 4 stages read 2 + 32 bytes, then 4 bytes for max_stage and 4
    /// for sid.
    /// </summary>
    public override void Load(System.IO.BinaryReader br)
    {
        ushort _g1_sz = br.ReadUInt16();
        var ary1 = new stage_survival_info[_g1_sz];
        for (int idx2 = 0; idx2 < _g1_sz; idx2++)
        {
            var survivalInfo = new stage_survival_info();
            survivalInfo.stage_id = br.ReadInt32();
            survivalInfo.best_star = br.ReadInt32();
            ary1[idx2] = survivalInfo;
        }
        list = ary1;
        max_stage = br.ReadInt32();
        sid = br.ReadUInt32();
    }
}
