/*
 * Converts game messages to and from a fixed-order binary layout using BinaryReader and
 * BinaryWriter, which are little-endian. ProtoReadHelper holds the shared readers for nested
 * records such as items, chips, accessories, bags, audio clips and int arrays, and each message's
 * Load calls them in sequence. Every list on the wire starts with an unsigned 16-bit count, and
 * every message ends with the sid field inherited from its base, read or written after its own
 * fields. The stream has no field tags, so reads must follow the declared order exactly: one
 * misread shifts every later field.
 */
using System.IO;

internal static class ProtoReadHelper
{
    /// <summary>
    /// Reads an unsigned 16-bit count and then that many 32-bit ints. A count of 0 gives an empty
    /// array rather than null. For example, bytes 02 00 followed by two 4-byte values give a
    /// two-element array; the most a list can hold is 65535 elements.
    /// </summary>
    public static int[] ReadIntArray(BinaryReader br)
    {
        int count = br.ReadUInt16();
        int[] values = new int[count];
        for (int i = 0; i < count; i++)
            values[i] = br.ReadInt32();
        return values;
    }

    /// <summary>
    /// Each chip attribute is a fixed 8-byte pair: a 32-bit id followed by a 32-bit float value.
    /// </summary>
    public static p_chip_attr ReadChipAttr(BinaryReader br)
    {
        p_chip_attr attr = new p_chip_attr();
        attr.id = br.ReadInt32();
        attr.value = br.ReadSingle();
        return attr;
    }

    public static p_chip_data ReadChipData(BinaryReader br)
    {
        p_chip_data chip = new p_chip_data();
        chip.level = br.ReadInt32();
        chip.color = br.ReadInt32();
        // The two single attributes come before the counted list that fills add_attr. Swapping
        // this order would misalign every byte after the chip.
        chip.base_attr = ReadChipAttr(br);
        chip.extra_attr = ReadChipAttr(br);
        int count = br.ReadUInt16();
        p_chip_attr[] extra = new p_chip_attr[count];
        for (int i = 0; i < count; i++)
            extra[i] = ReadChipAttr(br);
        chip.add_attr = extra;
        return chip;
    }

    public static accessory ReadAccessory(BinaryReader br)
    {
        accessory acc = new accessory();
        acc.pos = br.ReadInt32();
        acc.item_id = br.ReadInt32();
        acc.accessory_values = ReadIntArray(br);
        return acc;
    }

    /// <summary>
    /// Reads the item's fixed header first: three ints and two unsigned 32-bit times, 20 bytes in
    /// all. The variable-length parts follow.
    /// </summary>
    public static p_item ReadItem(BinaryReader br)
    {
        p_item item = new p_item();
        item.uid = br.ReadInt32();
        item.item_id = br.ReadInt32();
        item.item_cnt = br.ReadInt32();
        item.create_time = br.ReadUInt32();
        item.time_limit = br.ReadUInt32();
        item.accessory_values = ReadIntArray(br);

        // Chips and accessories are separate count-prefixed lists, read in this order after the
        // item's int array. Durability and the one-byte arsenal flag come after both lists, so
        // where they sit depends on the list lengths.
        int chipCount = br.ReadUInt16();
        p_chip_data[] chips = new p_chip_data[chipCount];
        for (int i = 0; i < chipCount; i++)
            chips[i] = ReadChipData(br);
        item.chip = chips;

        int accessoryCount = br.ReadUInt16();
        accessory[] accessories = new accessory[accessoryCount];
        for (int i = 0; i < accessoryCount; i++)
            accessories[i] = ReadAccessory(br);
        item.accessory_list = accessories;

        item.durability = br.ReadInt32();
        item.is_arsenal = br.ReadBoolean();
        return item;
    }

    /// <summary>
    /// A bag has a fixed size: group_id and then 17 equip slots of 4 bytes each, 4 + 68 = 72 bytes.
    /// It has no count prefix, so the slot order here must match the sender's slot for slot.
    /// </summary>
    public static p_bag ReadBag(BinaryReader br)
    {
        p_bag bag = new p_bag();
        bag.group_id = br.ReadInt32();
        p_group_equip_list equip = new p_group_equip_list();
        equip.WEAPON1 = br.ReadInt32();
        equip.WEAPON2 = br.ReadInt32();
        equip.HELMET = br.ReadInt32();
        equip.ARMOR = br.ReadInt32();
        equip.ROLE = br.ReadInt32();
        equip.SKILL = br.ReadInt32();
        equip.EFFECT = br.ReadInt32();
        equip.BOOTS = br.ReadInt32();
        equip.DAGGER = br.ReadInt32();
        equip.GRENADE = br.ReadInt32();
        equip.FLASHBOMB = br.ReadInt32();
        equip.CHIP01 = br.ReadInt32();
        equip.CHIP02 = br.ReadInt32();
        equip.CHIP03 = br.ReadInt32();
        equip.CHIP04 = br.ReadInt32();
        equip.CHIP05 = br.ReadInt32();
        equip.CHIP06 = br.ReadInt32();
        bag.equip_list = equip;
        return bag;
    }

    public static p_audio_chat ReadAudioChat(BinaryReader br)
    {
        p_audio_chat audio = new p_audio_chat();
        audio.audio_id = br.ReadInt32();
        audio.duration = br.ReadInt32();
        // The audio payload carries a 16-bit length prefix. BinaryReader.ReadBytes returns fewer
        // bytes than requested when the stream ends early, so content.Length can be shorter than
        // that prefix.
        int length = br.ReadUInt16();
        audio.content = br.ReadBytes(length);
        return audio;
    }
}

/// <summary>
/// Decodes, from a single message, the player's item list, equip groups, rune pages, bought rune
/// indexes and a broadcast uid.
/// </summary>
internal class toc_player_item_equip_data : toc_base
{
    public p_item[] item_bag;
    public p_bag[] equip_groups;
    [global::졶.NORVINOSerialize("{}", true)]
    public p_rune_page[] rune_pages;
    [global::졶.NORVINOSerialize("{}", true)]
    public int[] buy_rune_idxs;
    [global::졶.NORVINOSerialize(0, false)]
    public int hero_broadcast_uid;

    public override string Typ { get { return "player"; } }
    public override string Key { get { return "item_equip_data"; } }
    public override string Name { get { return "toc_player_item_equip_data"; } }
    public override int Id { get { return 131076; } }

    public override void Load(BinaryReader br)
    {
        int itemCount = br.ReadUInt16();
        p_item[] items = new p_item[itemCount];
        for (int i = 0; i < itemCount; i++)
            items[i] = ProtoReadHelper.ReadItem(br);
        item_bag = items;

        int bagCount = br.ReadUInt16();
        p_bag[] bags = new p_bag[bagCount];
        for (int i = 0; i < bagCount; i++)
            bags[i] = ProtoReadHelper.ReadBag(br);
        equip_groups = bags;

        // Rune pages are decoded inline rather than through the helper. Each page is an id, a
        // string, then its own count-prefixed list of (idx, uid) pairs, so a page's byte size is
        // known only after reading it.
        int pageCount = br.ReadUInt16();
        p_rune_page[] pages = new p_rune_page[pageCount];
        for (int i = 0; i < pageCount; i++)
        {
            p_rune_page page = new p_rune_page();
            page.page_id = br.ReadInt32();
            page.name = toc_base.LoadString(br);
            int runeCount = br.ReadUInt16();
            p_rune[] runes = new p_rune[runeCount];
            for (int j = 0; j < runeCount; j++)
            {
                p_rune rune = new p_rune();
                rune.idx = br.ReadInt32();
                rune.uid = br.ReadInt32();
                runes[j] = rune;
            }
            page.rune_list = runes;
            pages[i] = page;
        }
        rune_pages = pages;

        // The bought indexes and the broadcast uid come after all the pages. Their position
        // therefore depends on every nested rune list that comes before them.
        buy_rune_idxs = ProtoReadHelper.ReadIntArray(br);
        hero_broadcast_uid = br.ReadInt32();
        sid = br.ReadUInt32();
    }
}

internal class toc_item_new : toc_base
{
    public p_item item;
    public int reason;

    public override string Typ { get { return "item"; } }
    public override string Key { get { return "new"; } }
    public override string Name { get { return "toc_item_new"; } }
    public override int Id { get { return 196609; } }

    /// <summary>
    /// Has the same wire layout as toc_item_update: one item followed by a 32-bit reason code. The
    /// two differ only in Id and Key.
    /// </summary>
    public override void Load(BinaryReader br)
    {
        item = ProtoReadHelper.ReadItem(br);
        reason = br.ReadInt32();
        sid = br.ReadUInt32();
    }
}

internal class toc_item_update : toc_base
{
    public p_item item;
    public int reason;

    public override string Typ { get { return "item"; } }
    public override string Key { get { return "update"; } }
    public override string Name { get { return "toc_item_update"; } }
    public override int Id { get { return 196610; } }

    public override void Load(BinaryReader br)
    {
        // Reads the item first, so its variable-length chip and accessory lists decide where
        // reason and sid begin.
        item = ProtoReadHelper.ReadItem(br);
        reason = br.ReadInt32();
        sid = br.ReadUInt32();
    }
}

internal class toc_player_equip_item : toc_base
{
    public p_bag val;

    public override string Typ { get { return "player"; } }
    public override string Key { get { return "equip_item"; } }
    public override string Name { get { return "toc_player_equip_item"; } }
    public override int Id { get { return 131078; } }

    /// <summary>
    /// The equip, unequip, buy-bag and equip-bag messages all carry one 72-byte bag plus sid. Their
    /// payloads have identical shapes and are told apart only by Id.
    /// </summary>
    public override void Load(BinaryReader br)
    {
        val = ProtoReadHelper.ReadBag(br);
        sid = br.ReadUInt32();
    }
}

internal class toc_player_unequip_item : toc_base
{
    public p_bag val;

    public override string Typ { get { return "player"; } }
    public override string Key { get { return "unequip_item"; } }
    public override string Name { get { return "toc_player_unequip_item"; } }
    public override int Id { get { return 131079; } }

    public override void Load(BinaryReader br)
    {
        val = ProtoReadHelper.ReadBag(br);
        sid = br.ReadUInt32();
    }
}

internal class toc_player_buy_equip_bag : toc_base
{
    public p_bag bag;

    public override string Typ { get { return "player"; } }
    public override string Key { get { return "buy_equip_bag"; } }
    public override string Name { get { return "toc_player_buy_equip_bag"; } }
    public override int Id { get { return 131080; } }

    public override void Load(BinaryReader br)
    {
        bag = ProtoReadHelper.ReadBag(br);
        sid = br.ReadUInt32();
    }
}

internal class toc_player_equip_bag : toc_base
{
    public p_bag data;

    public override string Typ { get { return "player"; } }
    public override string Key { get { return "equip_bag"; } }
    public override string Name { get { return "toc_player_equip_bag"; } }
    public override int Id { get { return 131082; } }

    public override void Load(BinaryReader br)
    {
        data = ProtoReadHelper.ReadBag(br);
        sid = br.ReadUInt32();
    }
}

internal class tos_player_chat : tos_base
{
    public int channel;
    public string msg;
    public long pid;
    public p_audio_chat audio_chat;
    public int log_type;
    public string cost_type;

    public override string Typ { get { return "player"; } }
    public override string Key { get { return "chat"; } }
    public override string Name { get { return "tos_player_chat"; } }
    public override int Id { get { return 131083; } }

    /// <summary>
    /// Writes fields in the order the receiving side must read them back. Strings go through
    /// SaveString, and the audio record is written inline in the same layout ReadAudioChat parses:
    /// id, duration, a 16-bit length, then the bytes.
    /// </summary>
    public override void Save(BinaryWriter bw)
    {
        bw.Write(channel);
        tos_base.SaveString(bw, msg);
        bw.Write(pid);

        p_audio_chat audio = audio_chat;
        tos_base.Assert(audio != null, "null value: this.audio_chat", null);
        bw.Write(audio.audio_id);
        bw.Write(audio.duration);

        byte[] content = audio.content;
        tos_base.Assert(content != null, "null value: ary1.content", null);
        // A 16-bit prefix could hold up to 65535, but this check limits content to 32767 bytes
        // before the cast. For example, a 3-byte clip writes 03 00 followed by its 3 bytes.
        tos_base.Assert(content.Length <= 32767, "ary1.content length out of range:", content.Length);
        bw.Write((ushort)content.Length);
        bw.Write(content, 0, content.Length);

        // log_type and cost_type come after the audio bytes, so a wrong length prefix would shift
        // both of them and the sid.
        bw.Write(log_type);
        tos_base.SaveString(bw, cost_type);
        bw.Write(sid);
    }
}

internal class toc_player_chat_msg : toc_base
{
    public int channel;
    public long from;
    public string msg;
    public int icon;
    public string name;
    public int sex;
    public int level;
    public p_audio_chat audio_chat;
    public string area;
    [global::졶.NORVINOSerialize(0, false)]
    public int hero_type;
    public string nick_name;
    [global::졶.NORVINOSerialize(0, false)]
    public int vip_level;
    [global::졶.NORVINOSerialize(0, false)]
    public int head_frame_id;

    public override string Typ { get { return "player"; } }
    public override string Key { get { return "chat_msg"; } }
    public override string Name { get { return "toc_player_chat_msg"; } }
    public override int Id { get { return 131084; } }

    /// <summary>
    /// The embedded audio record sits between level and area. Its variable-length content decides
    /// where area, nick_name and the remaining ints start.
    /// </summary>
    public override void Load(BinaryReader br)
    {
        channel = br.ReadInt32();
        from = br.ReadInt64();
        msg = toc_base.LoadString(br);
        icon = br.ReadInt32();
        name = toc_base.LoadString(br);
        sex = br.ReadInt32();
        level = br.ReadInt32();
        audio_chat = ProtoReadHelper.ReadAudioChat(br);
        area = toc_base.LoadString(br);
        // hero_type, vip_level and head_frame_id are read unconditionally here, in this exact
        // order after area and nick_name.
        hero_type = br.ReadInt32();
        nick_name = toc_base.LoadString(br);
        vip_level = br.ReadInt32();
        head_frame_id = br.ReadInt32();
        sid = br.ReadUInt32();
    }
}

internal class toc_player_audio : toc_base
{
    public p_audio_chat audio_chat;

    public override string Typ { get { return "player"; } }
    public override string Key { get { return "audio"; } }
    public override string Name { get { return "toc_player_audio"; } }
    public override int Id { get { return 131085; } }

    public override void Load(BinaryReader br)
    {
        audio_chat = ProtoReadHelper.ReadAudioChat(br);
        sid = br.ReadUInt32();
    }
}

internal class toc_player_rank_list : toc_base
{
    public string name;
    public int page;
    public int start;
    public int size;
    public toc_player_rank_list.RankData[] list;

    public override string Typ { get { return "player"; } }
    public override string Key { get { return "rank_list"; } }
    public override string Name { get { return "toc_player_rank_list"; } }
    public override int Id { get { return 131086; } }

    public override void Load(BinaryReader br)
    {
        name = toc_base.LoadString(br);
        page = br.ReadInt32();
        start = br.ReadInt32();
        size = br.ReadInt32();

        // Each entry is a 64-bit id, two strings and three ints, read in that order. page, start
        // and size are read before the list and are not checked against its count.
        int count = br.ReadUInt16();
        RankData[] entries = new RankData[count];
        for (int i = 0; i < count; i++)
        {
            RankData entry = new RankData();
            entry.id = br.ReadInt64();
            entry.name = toc_base.LoadString(br);
            entry.corps_name = toc_base.LoadString(br);
            entry.val = br.ReadInt32();
            entry.ext = br.ReadInt32();
            entry.icon = br.ReadInt32();
            entries[i] = entry;
        }
        list = entries;
        sid = br.ReadUInt32();
    }

    public class RankData
    {
        public long id;
        public string name;
        public string corps_name;
        public int val;
        public int ext;
        [global::졶.NORVINOSerialize(0, false)]
        public int icon;
    }
}

internal class toc_player_weapon_strengthen_data : toc_base
{
    public p_weapon_strength_info_toc[] strengthen_list;

    public override string Typ { get { return "player"; } }
    public override string Key { get { return "weapon_strengthen_data"; } }
    public override string Name { get { return "toc_player_weapon_strengthen_data"; } }
    public override int Id { get { return 131088; } }

    public override void Load(BinaryReader br)
    {
        // Each strength entry is four ints followed by an awaken record.
        int count = br.ReadUInt16();
        p_weapon_strength_info_toc[] infos = new p_weapon_strength_info_toc[count];
        for (int i = 0; i < count; i++)
        {
            p_weapon_strength_info_toc info = new p_weapon_strength_info_toc();
            info.weapon_id = br.ReadInt32();
            info.state = br.ReadInt32();
            info.level = br.ReadInt32();
            info.cur_exp = br.ReadInt32();

            // Awaken data has no count prefix and is not optional on the wire. Every strength
            // entry carries exactly one, made of a level, a counted props array and a times value.
            p_awaken_data awaken = new p_awaken_data();
            awaken.level = br.ReadInt32();
            awaken.props = ProtoReadHelper.ReadIntArray(br);
            awaken.times = br.ReadInt32();
            info.awaken_data = awaken;

            infos[i] = info;
        }
        strengthen_list = infos;
        sid = br.ReadUInt32();
    }
}

internal class toc_player_weapon_train_info : toc_base
{
    public toc_player_weapon_train_info.train_info[] train_list;
    public int quicken_times;

    public override string Typ { get { return "player"; } }
    public override string Key { get { return "weapon_train_info"; } }
    public override string Name { get { return "toc_player_weapon_train_info"; } }
    public override int Id { get { return 131089; } }

    public override void Load(BinaryReader br)
    {
        int count = br.ReadUInt16();
        train_info[] trains = new train_info[count];
        for (int i = 0; i < count; i++)
        {
            train_info train = new train_info();
            train.index = br.ReadInt32();
            train.weapon = br.ReadInt32();
            // ratio is the record's only float and sits between int fields, so it must be read
            // with ReadSingle to keep both the value and the 4-byte alignment of the fields that
            // follow.
            train.ratio = br.ReadSingle();
            train.need_time = br.ReadInt32();
            train.start_time = br.ReadInt32();
            train.total_exp = br.ReadInt32();
            trains[i] = train;
        }
        train_list = trains;
        // quicken_times follows the whole list and appears once per message, not once per entry.
        quicken_times = br.ReadInt32();
        sid = br.ReadUInt32();
    }

    public class train_info
    {
        public int index;
        public int weapon;
        public float ratio;
        public int need_time;
        public int start_time;
        public int total_exp;
    }
}
