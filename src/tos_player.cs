/*
 * Defines the player-category protocol messages. tos_ classes write their fields in Save and
 * finish with sid; toc_ classes read theirs in Load and finish with sid, with no from or msgId
 * because all of them derive from toc_base. Each tos_ class has a toc_ partner with the same Typ,
 * Key and Id, so the Save order on one side and the Load order on the other must stay in step.
 * Several requests carry no fields and write only sid, and some responses read nothing but sid.
 * Strings pass through the shared SaveString and LoadString helpers, and the one array uses a
 * ushort count prefix.
 */
using System.IO;

/// <summary>
/// Request with no body beyond sid; the matching response carries reward_id as a string.
/// </summary>
class tos_player_take_comment_reward : tos_base {
    public override string Typ { get { return "player"; } }
    public override string Key { get { return "take_comment_reward"; } }
    public override string Name{ get { return "tos_player_take_comment_reward"; } }
    public override int Id { get { return 131328; } }

    public override void Save(BinaryWriter bw){
        bw.Write(sid);
    }
}

class toc_player_take_comment_reward : toc_base {
    public override string Typ { get { return "player"; } }
    public override string Key { get { return "take_comment_reward"; } }
    public override string Name{ get { return "toc_player_take_comment_reward"; } }
    public override int Id { get { return 131328; } }

    // protocol fields here
    public string reward_id;

    /// <summary>
    /// reward_id comes before sid, so LoadString has to consume exactly the string's bytes for sid
    /// to be read from the right position.
    /// </summary>
    public override void Load(BinaryReader br){
        reward_id = LoadString(br);
        sid = br.ReadUInt32();
    }
}

/// <summary>
/// player_id goes out as an eight-byte long and cfg_id as one byte. The response reads both back in
/// the same order and widths.
/// </summary>
class tos_player_ban_chat : tos_base {
    public override string Typ { get { return "player"; } }
    public override string Key { get { return "ban_chat"; } }
    public override string Name{ get { return "tos_player_ban_chat"; } }
    public override int Id { get { return 131329; } }

    // protocol fields here
    public long player_id;
    public byte cfg_id;

    public override void Save(BinaryWriter bw){
        bw.Write(player_id);
        bw.Write(cfg_id);
        bw.Write(sid);
    }
}

class toc_player_ban_chat : toc_base {
    public override string Typ { get { return "player"; } }
    public override string Key { get { return "ban_chat"; } }
    public override string Name{ get { return "toc_player_ban_chat"; } }
    public override int Id { get { return 131329; } }

    // protocol fields here
    public long player_id;
    public byte cfg_id;

    public override void Load(BinaryReader br){
        player_id = br.ReadInt64();
        cfg_id = br.ReadByte();
        sid = br.ReadUInt32();
    }
}

/// <summary>
/// Uses the same wire layout as ban_chat and differs only in Id and Key.
/// </summary>
class tos_player_unban_chat : tos_base {
    public override string Typ { get { return "player"; } }
    public override string Key { get { return "unban_chat"; } }
    public override string Name{ get { return "tos_player_unban_chat"; } }
    public override int Id { get { return 131330; } }

    // protocol fields here
    public long player_id;
    public byte cfg_id;

    public override void Save(BinaryWriter bw){
        bw.Write(player_id);
        bw.Write(cfg_id);
        bw.Write(sid);
    }
}

class toc_player_unban_chat : toc_base {
    public override string Typ { get { return "player"; } }
    public override string Key { get { return "unban_chat"; } }
    public override string Name{ get { return "toc_player_unban_chat"; } }
    public override int Id { get { return 131330; } }

    // protocol fields here
    public long player_id;
    public byte cfg_id;

    public override void Load(BinaryReader br){
        player_id = br.ReadInt64();
        cfg_id = br.ReadByte();
        sid = br.ReadUInt32();
    }
}

/// <summary>
/// Sends only player_id. The response places ban_timestamp between player_id and sid.
/// </summary>
class tos_player_query_ban_chat_data : tos_base {
    public override string Typ { get { return "player"; } }
    public override string Key { get { return "query_ban_chat_data"; } }
    public override string Name{ get { return "tos_player_query_ban_chat_data"; } }
    public override int Id { get { return 131331; } }

    // protocol fields here
    public long player_id;

    public override void Save(BinaryWriter bw){
        bw.Write(player_id);
        bw.Write(sid);
    }
}

class toc_player_query_ban_chat_data : toc_base {
    public override string Typ { get { return "player"; } }
    public override string Key { get { return "query_ban_chat_data"; } }
    public override string Name{ get { return "toc_player_query_ban_chat_data"; } }
    public override int Id { get { return 131331; } }

    // protocol fields here
    public long player_id;
    /// <summary>
    /// Read as a four-byte unsigned value, so it cannot be negative.
    /// </summary>
    public uint ban_timestamp;

    public override void Load(BinaryReader br){
        player_id = br.ReadInt64();
        ban_timestamp = br.ReadUInt32();
        sid = br.ReadUInt32();
    }
}

class tos_player_social_friends_info : tos_base {
    public override string Typ { get { return "player"; } }
    public override string Key { get { return "social_friends_info"; } }
    public override string Name{ get { return "tos_player_social_friends_info"; } }
    public override int Id { get { return 131332; } }

    // protocol fields here
    public string[] plat_uids;

    /// <summary>
    /// Save checks through Assert that the array is set and holds at most 32767 elements, writes
    /// that count as ushort, and then writes each element through SaveString. An empty array sends
    /// just a zero count followed by sid.
    /// </summary>
    public override void Save(BinaryWriter bw){
        Assert(plat_uids != null, "null value: this.plat_uids", null);
        Assert(plat_uids.Length <= 32767, "this.plat_uids length out of range:", plat_uids.Length);
        bw.Write((ushort)plat_uids.Length);
        for(int i1 = 0; i1 < plat_uids.Length; ++i1){
            SaveString(bw, plat_uids[i1]);
        }
        bw.Write(sid);
    }
}

/// <summary>
/// One friend entry of toc_player_social_friends_info, read in declaration order. online is one
/// byte, login_time is four unsigned bytes, and pid is eight bytes.
/// </summary>
public class p_social_friend {
    public string name;
    public int honor;
    public uint login_time;
    public byte online;
    public string plat_uid;
    public long pid;
    public int level;
    public int icon;
}

class toc_player_social_friends_info : toc_base {
    public override string Typ { get { return "player"; } }
    public override string Key { get { return "social_friends_info"; } }
    public override string Name{ get { return "toc_player_social_friends_info"; } }
    public override int Id { get { return 131332; } }

    // protocol fields here
    public p_social_friend[] list;

    public override void Load(BinaryReader br){
        // Entries hold two strings, so they have no fixed size and must be read strictly in
        // sequence. A count of 0 gives an empty list rather than null.
        int l1 = br.ReadUInt16();
        p_social_friend[] tmp1 = new p_social_friend[l1];
        for(int i1 = 0; i1 < l1; ++i1){
            p_social_friend p1 = new p_social_friend();
            p1.name = LoadString(br);
            p1.honor = br.ReadInt32();
            p1.login_time = br.ReadUInt32();
            p1.online = br.ReadByte();
            p1.plat_uid = LoadString(br);
            p1.pid = br.ReadInt64();
            p1.level = br.ReadInt32();
            p1.icon = br.ReadInt32();
            tmp1[i1] = p1;
        }
        // list is assigned only after every entry has been read, so a stream that ends early
        // leaves the previous list in place.
        list = tmp1;
        sid = br.ReadUInt32();
    }
}

class tos_player_take_bind_account_reward : tos_base {
    public override string Typ { get { return "player"; } }
    public override string Key { get { return "take_bind_account_reward"; } }
    public override string Name{ get { return "tos_player_take_bind_account_reward"; } }
    public override int Id { get { return 131333; } }

    /// <summary>
    /// Request with no body beyond sid; the reply returns reward_id as a string.
    /// </summary>
    public override void Save(BinaryWriter bw){
        bw.Write(sid);
    }
}

class toc_player_take_bind_account_reward : toc_base {
    public override string Typ { get { return "player"; } }
    public override string Key { get { return "take_bind_account_reward"; } }
    public override string Name{ get { return "toc_player_take_bind_account_reward"; } }
    public override int Id { get { return 131333; } }

    // protocol fields here
    public string reward_id;

    public override void Load(BinaryReader br){
        reward_id = LoadString(br);
        sid = br.ReadUInt32();
    }
}

class tos_player_notify_bind_account_info : tos_base {
    public override string Typ { get { return "player"; } }
    public override string Key { get { return "notify_bind_account_info"; } }
    public override string Name{ get { return "tos_player_notify_bind_account_info"; } }
    public override int Id { get { return 131334; } }

    // protocol fields here
    public bool is_bind;

    /// <summary>
    /// The single bool is written as one byte. The matching response carries nothing but sid.
    /// </summary>
    public override void Save(BinaryWriter bw){
        bw.Write(is_bind);
        bw.Write(sid);
    }
}

class toc_player_notify_bind_account_info : toc_base {
    public override string Typ { get { return "player"; } }
    public override string Key { get { return "notify_bind_account_info"; } }
    public override string Name{ get { return "toc_player_notify_bind_account_info"; } }
    public override int Id { get { return 131334; } }

    public override void Load(BinaryReader br){
        sid = br.ReadUInt32();
    }
}

class tos_player_view_sharedcoin_data : tos_base {
    public override string Typ { get { return "player"; } }
    public override string Key { get { return "view_sharedcoin_data"; } }
    public override string Name{ get { return "tos_player_view_sharedcoin_data"; } }
    public override int Id { get { return 131335; } }

    /// <summary>
    /// Request with no body; the reply returns two ints.
    /// </summary>
    public override void Save(BinaryWriter bw){
        bw.Write(sid);
    }
}

class toc_player_view_sharedcoin_data : toc_base {
    public override string Typ { get { return "player"; } }
    public override string Key { get { return "view_sharedcoin_data"; } }
    public override string Name{ get { return "toc_player_view_sharedcoin_data"; } }
    public override int Id { get { return 131335; } }

    // protocol fields here
    public int daily_inc_cnt;
    public int accumulate_cnt;

    public override void Load(BinaryReader br){
        // Both counts are read as signed four-byte ints, daily_inc_cnt first, ahead of sid.
        daily_inc_cnt = br.ReadInt32();
        accumulate_cnt = br.ReadInt32();
        sid = br.ReadUInt32();
    }
}

class tos_player_notify_share_link : tos_base {
    public override string Typ { get { return "player"; } }
    public override string Key { get { return "notify_share_link"; } }
    public override string Name{ get { return "tos_player_notify_share_link"; } }
    public override int Id { get { return 131336; } }

    /// <summary>
    /// Request and response both carry only sid, so the message is told apart by its Id alone.
    /// </summary>
    public override void Save(BinaryWriter bw){
        bw.Write(sid);
    }
}

class toc_player_notify_share_link : toc_base {
    public override string Typ { get { return "player"; } }
    public override string Key { get { return "notify_share_link"; } }
    public override string Name{ get { return "toc_player_notify_share_link"; } }
    public override int Id { get { return 131336; } }

    public override void Load(BinaryReader br){
        sid = br.ReadUInt32();
    }
}
