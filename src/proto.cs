/*
 * Defines the binary wire format for a set of "player" protocol messages, each identified by its
 * Typ, Key, Name and numeric Id. The toc_ classes rebuild their fields in Load by reading them
 * from a BinaryReader in a fixed order, and the tos_ class writes its fields in Save to a
 * BinaryWriter in the same way. Every Load and Save handles the payload first and the inherited
 * sid last. Each array on the wire is a UInt16 count followed by that many elements, and strings
 * go through the base class's LoadString and SaveString. The small data classes attachment,
 * p_signin_data_toc and p_welfare_data_toc are shared between messages that repeat the same
 * layout.
 */
using System;

/// <summary>
/// Incoming weapon_awaken message: a bool ret_code, the weapon id and level, then a count-prefixed
/// list of Int32 values in weapon_prop.
/// </summary>
class toc_player_weapon_awaken : toc_base
{
    public bool ret_code;
    public Int32 weapon_id;
    public Int32 level;
    public Int32[] weapon_prop;

    public override string Typ { get { return "player"; } }
    public override string Key { get { return "weapon_awaken"; } }
    public override string Name { get { return "toc_player_weapon_awaken"; } }
    public override Int32 Id { get { return 131092; } }
    /// <summary>
    /// Fields must be read in exactly this order, because the stream has no field tags. Reading one
    /// out of place shifts every later value, including sid.
    /// </summary>
    public override void Load(System.IO.BinaryReader br)
    {
        ret_code = br.ReadBoolean();
        weapon_id = br.ReadInt32();
        level = br.ReadInt32();
        // The UInt16 prefix caps the list at 65535 entries. A count of 0 gives an empty array, not
        // null.
        UInt16 weapon_prop_size = br.ReadUInt16();
        Int32[] weapon_prop_value = new Int32[weapon_prop_size];
        for (int i = 0; i < weapon_prop_size; ++i)
            weapon_prop_value[i] = br.ReadInt32();
        // The array is assigned only after the loop. If the stream ends mid-list, ReadInt32 throws
        // EndOfStreamException and weapon_prop keeps whatever it held before.
        weapon_prop = weapon_prop_value;
        // sid trails the payload here and in every other message in this file.
        sid = br.ReadUInt32();
    }
};
/// <summary>
/// One mail attachment, read as three Int32 values (item_id, item_cnt, days), which is 12 bytes per
/// entry. Both mail messages use this order.
/// </summary>
public class attachment
{
    public Int32 item_id;
    public Int32 item_cnt;
    public Int32 days;
};
/// <summary>
/// Incoming page of mails: a count-prefixed list of mail records, followed by total_number and
/// page.
/// </summary>
class toc_player_mail_list : toc_base
{
    public mail[] list;
    public Int32 total_number;
    public Int32 page;

    public override string Typ { get { return "player"; } }
    public override string Key { get { return "mail_list"; } }
    public override string Name { get { return "toc_player_mail_list"; } }
    public override Int32 Id { get { return 131095; } }
    public override void Load(System.IO.BinaryReader br)
    {
        // The list is nested. Each mail carries its own UInt16 attachment count. For example, two
        // mails with 1 and 0 attachments read the first mail's 12 attachment bytes before the
        // second mail's fields start.
        UInt16 list_size = br.ReadUInt16();
        mail[] list_value = new mail[list_size];
        for (int i = 0; i < list_size; ++i)
        {
            list_value[i] = new mail();
            // The per-mail field order (id, sender id as Int64, three strings, attachments,
            // create_time, reason) matches toc_player_new_mail. A change to one must be made to
            // both.
            list_value[i].mail_id = br.ReadInt32();
            list_value[i].from_id = br.ReadInt64();
            list_value[i].from_name = LoadString(br);
            list_value[i].title = LoadString(br);
            list_value[i].content = LoadString(br);
            UInt16 attachment_size = br.ReadUInt16();
            attachment[] attachment_value = new attachment[attachment_size];
            for (int j = 0; j < attachment_size; ++j)
            {
                attachment_value[j] = new attachment();
                attachment_value[j].item_id = br.ReadInt32();
                attachment_value[j].item_cnt = br.ReadInt32();
                attachment_value[j].days = br.ReadInt32();
            }
            list_value[i].attachment = attachment_value;
            list_value[i].create_time = br.ReadInt32();
            list_value[i].reason = br.ReadInt32();
        }
        list = list_value;
        // total_number and page sit after the whole list, so they are known only once every mail
        // has been parsed.
        total_number = br.ReadInt32();
        page = br.ReadInt32();
        sid = br.ReadUInt32();
    }
};
/// <summary>
/// Incoming single-mail push whose payload is one mail laid out like one element of
/// toc_player_mail_list.
/// </summary>
class toc_player_new_mail : toc_base
{
    public mail mail;

    public override string Typ { get { return "player"; } }
    public override string Key { get { return "new_mail"; } }
    public override string Name { get { return "toc_player_new_mail"; } }
    public override Int32 Id { get { return 131098; } }
    public override void Load(System.IO.BinaryReader br)
    {
        // The mail is built in a local and stored in the mail field only after all of its fields
        // are read.
        mail _mail = new mail();
        _mail.mail_id = br.ReadInt32();
        _mail.from_id = br.ReadInt64();
        _mail.from_name = LoadString(br);
        _mail.title = LoadString(br);
        _mail.content = LoadString(br);
        UInt16 attachment_size = br.ReadUInt16();
        attachment[] attachment_value = new attachment[attachment_size];
        for (int i = 0; i < attachment_size; ++i)
        {
            attachment_value[i] = new attachment();
            attachment_value[i].item_id = br.ReadInt32();
            attachment_value[i].item_cnt = br.ReadInt32();
            attachment_value[i].days = br.ReadInt32();
        }
        _mail.attachment = attachment_value;
        _mail.create_time = br.ReadInt32();
        _mail.reason = br.ReadInt32();
        mail = _mail;
        sid = br.ReadUInt32();
    }
};
/// <summary>
/// Outgoing send_mail_gift request: a target player id, mall_id, index, a title and content string,
/// and a count.
/// </summary>
class tos_player_send_mail_gift : tos_base
{
    public Int64 to_pid;
    public Int32 mall_id;
    public Int32 index;
    public string title;
    public string content;
    public Int32 cnt;

    public override string Typ { get { return "player"; } }
    public override string Key { get { return "send_mail_gift"; } }
    public override string Name { get { return "tos_player_send_mail_gift"; } }
    public override Int32 Id { get { return 131100; } }
    /// <summary>
    /// Writes 8 bytes for to_pid and 4 each for mall_id, index and cnt, which is 20 fixed bytes
    /// plus the two strings and sid. The order must match what the receiving side expects.
    /// </summary>
    public override void Save(System.IO.BinaryWriter bw)
    {
        bw.Write(to_pid);
        bw.Write(mall_id);
        bw.Write(index);
        SaveString(bw, title);
        SaveString(bw, content);
        bw.Write(cnt);
        // sid is written last, mirroring how the incoming messages read it last.
        bw.Write(sid);
    }
};
/// <summary>
/// Incoming list of rank entries, each a name followed by rank, val and ext as Int32.
/// </summary>
class toc_player_my_ranks : toc_base
{
    /// <summary>
    /// This nested rank_info differs from toc_player_friend_ranklist.rank_info despite the shared
    /// name: it has no id or corps_name.
    /// </summary>
    public class rank_info
    {
        public string name;
        public Int32 rank;
        public Int32 val;
        public Int32 ext;
    };
    public rank_info[] ranks;

    public override string Typ { get { return "player"; } }
    public override string Key { get { return "my_ranks"; } }
    public override string Name { get { return "toc_player_my_ranks"; } }
    public override Int32 Id { get { return 131102; } }
    public override void Load(System.IO.BinaryReader br)
    {
        UInt16 ranks_size = br.ReadUInt16();
        rank_info[] ranks_value = new rank_info[ranks_size];
        for (int i = 0; i < ranks_size; ++i)
        {
            ranks_value[i] = new rank_info();
            ranks_value[i].name = LoadString(br);
            ranks_value[i].rank = br.ReadInt32();
            ranks_value[i].val = br.ReadInt32();
            ranks_value[i].ext = br.ReadInt32();
        }
        ranks = ranks_value;
        sid = br.ReadUInt32();
    }
};
/// <summary>
/// Incoming friend ranking: a leading name string, then count-prefixed entries with id, name,
/// corps_name, rank, val and ext.
/// </summary>
class toc_player_friend_ranklist : toc_base
{
    public class rank_info
    {
        public Int64 id;
        public string name;
        public string corps_name;
        public Int32 rank;
        public Int32 val;
        public Int32 ext;
    };
    public string name;
    public rank_info[] list;

    public override string Typ { get { return "player"; } }
    public override string Key { get { return "friend_ranklist"; } }
    public override string Name { get { return "toc_player_friend_ranklist"; } }
    public override Int32 Id { get { return 131103; } }
    public override void Load(System.IO.BinaryReader br)
    {
        // The top-level name comes before the list count, so it is read first.
        name = LoadString(br);
        UInt16 list_size = br.ReadUInt16();
        rank_info[] list_value = new rank_info[list_size];
        for (int i = 0; i < list_size; ++i)
        {
            list_value[i] = new rank_info();
            // id is an Int64 (8 bytes), unlike the Int32 rank fields that follow the two strings.
            list_value[i].id = br.ReadInt64();
            list_value[i].name = LoadString(br);
            list_value[i].corps_name = LoadString(br);
            list_value[i].rank = br.ReadInt32();
            list_value[i].val = br.ReadInt32();
            list_value[i].ext = br.ReadInt32();
        }
        list = list_value;
        sid = br.ReadUInt32();
    }
};
/// <summary>
/// Incoming invite list: stage number, is_friend flag, a count-prefixed list of PlayerInfo entries,
/// and a trailing stage_type string.
/// </summary>
class toc_player_room_invitelist : toc_base
{
    /// <summary>
    /// Per-player entry: Int64 id, name, three Int32 values and a one-byte bool fight, read in that
    /// order.
    /// </summary>
    public class PlayerInfo
    {
        public Int64 id;
        public string name;
        public Int32 level;
        public Int32 icon;
        public Int32 vip_level;
        public bool fight;
    };
    public Int32 stage;
    public bool is_friend;
    public PlayerInfo[] list;
    public string stage_type;

    public override string Typ { get { return "player"; } }
    public override string Key { get { return "room_invitelist"; } }
    public override string Name { get { return "toc_player_room_invitelist"; } }
    public override Int32 Id { get { return 131105; } }
    public override void Load(System.IO.BinaryReader br)
    {
        stage = br.ReadInt32();
        is_friend = br.ReadBoolean();
        UInt16 list_size = br.ReadUInt16();
        PlayerInfo[] list_value = new PlayerInfo[list_size];
        for (int i = 0; i < list_size; ++i)
        {
            list_value[i] = new PlayerInfo();
            list_value[i].id = br.ReadInt64();
            list_value[i].name = LoadString(br);
            list_value[i].level = br.ReadInt32();
            list_value[i].icon = br.ReadInt32();
            list_value[i].vip_level = br.ReadInt32();
            list_value[i].fight = br.ReadBoolean();
        }
        list = list_value;
        // stage_type comes after the list, unlike stage and is_friend. The whole list must be
        // consumed before it can be read.
        stage_type = LoadString(br);
        sid = br.ReadUInt32();
    }
};
/// <summary>
/// One sign-in record: three Int32 counters and a variable-length rewarded list. It is shared by
/// toc_player_signin_data and toc_player_sign_in.
/// </summary>
public class p_signin_data_toc
{
    public Int32 last_sginin_time;
    public Int32 signined_times;
    public Int32 supplement_times;
    public Int32[] rewarded;
}
/// <summary>
/// Incoming bundle of six sign-in records, each in the p_signin_data_toc layout.
/// </summary>
class toc_player_signin_data : toc_base
{
    public p_signin_data_toc monthly_signin;
    public p_signin_data_toc cumulate_signin;
    public p_signin_data_toc day_signin;
    public p_signin_data_toc cumulate_signin_new;
    public p_signin_data_toc corps_signin;
    public p_signin_data_toc newer_fourteen_signin;

    public override string Typ { get { return "player"; } }
    public override string Key { get { return "signin_data"; } }
    public override string Name { get { return "toc_player_signin_data"; } }
    public override Int32 Id { get { return 131106; } }
    /// <summary>
    /// Each of the six blocks has the same shape: three Int32, a UInt16 count, then that many
    /// Int32. For example, a block with 2 rewarded entries takes 12 + 2 + 8 = 22 bytes.
    /// </summary>
    public override void Load(System.IO.BinaryReader br)
    {
        // The six records are read in fixed order: monthly, cumulate, day, cumulate_new, corps,
        // newer_fourteen. Reordering these blocks would assign each record's data to the wrong
        // field.
        monthly_signin = new p_signin_data_toc();
        monthly_signin.last_sginin_time = br.ReadInt32();
        monthly_signin.signined_times = br.ReadInt32();
        monthly_signin.supplement_times = br.ReadInt32();
        // Each block uses its own size and array variables, so no rewarded array is shared between
        // two records.
        UInt16 rewarded_size = br.ReadUInt16();
        Int32[] rewarded_value = new Int32[rewarded_size];
        for (int i = 0; i < rewarded_size; ++i)
            rewarded_value[i] = br.ReadInt32();
        monthly_signin.rewarded = rewarded_value;
        cumulate_signin = new p_signin_data_toc();
        cumulate_signin.last_sginin_time = br.ReadInt32();
        cumulate_signin.signined_times = br.ReadInt32();
        cumulate_signin.supplement_times = br.ReadInt32();
        UInt16 rewarded_size2 = br.ReadUInt16();
        Int32[] rewarded_value2 = new Int32[rewarded_size2];
        for (int i = 0; i < rewarded_size2; ++i)
            rewarded_value2[i] = br.ReadInt32();
        cumulate_signin.rewarded = rewarded_value2;
        day_signin = new p_signin_data_toc();
        day_signin.last_sginin_time = br.ReadInt32();
        day_signin.signined_times = br.ReadInt32();
        day_signin.supplement_times = br.ReadInt32();
        UInt16 rewarded_size3 = br.ReadUInt16();
        Int32[] rewarded_value3 = new Int32[rewarded_size3];
        for (int i = 0; i < rewarded_size3; ++i)
            rewarded_value3[i] = br.ReadInt32();
        day_signin.rewarded = rewarded_value3;
        cumulate_signin_new = new p_signin_data_toc();
        cumulate_signin_new.last_sginin_time = br.ReadInt32();
        cumulate_signin_new.signined_times = br.ReadInt32();
        cumulate_signin_new.supplement_times = br.ReadInt32();
        UInt16 rewarded_size4 = br.ReadUInt16();
        Int32[] rewarded_value4 = new Int32[rewarded_size4];
        for (int i = 0; i < rewarded_size4; ++i)
            rewarded_value4[i] = br.ReadInt32();
        cumulate_signin_new.rewarded = rewarded_value4;
        corps_signin = new p_signin_data_toc();
        corps_signin.last_sginin_time = br.ReadInt32();
        corps_signin.signined_times = br.ReadInt32();
        corps_signin.supplement_times = br.ReadInt32();
        UInt16 rewarded_size5 = br.ReadUInt16();
        Int32[] rewarded_value5 = new Int32[rewarded_size5];
        for (int i = 0; i < rewarded_size5; ++i)
            rewarded_value5[i] = br.ReadInt32();
        corps_signin.rewarded = rewarded_value5;
        newer_fourteen_signin = new p_signin_data_toc();
        newer_fourteen_signin.last_sginin_time = br.ReadInt32();
        newer_fourteen_signin.signined_times = br.ReadInt32();
        newer_fourteen_signin.supplement_times = br.ReadInt32();
        UInt16 rewarded_size6 = br.ReadUInt16();
        Int32[] rewarded_value6 = new Int32[rewarded_size6];
        for (int i = 0; i < rewarded_size6; ++i)
            rewarded_value6[i] = br.ReadInt32();
        newer_fourteen_signin.rewarded = rewarded_value6;

        // sid follows only after all six variable-length blocks have been read.
        sid = br.ReadUInt32();
    }
};
/// <summary>
/// Incoming sign_in result: type and supplement flag, one p_signin_data_toc record, then flag.
/// </summary>
class toc_player_sign_in : toc_base
{
    public Int32 type;
    public bool supplement;
    public p_signin_data_toc data;
    public Int32 flag;

    public override string Typ { get { return "player"; } }
    public override string Key { get { return "sign_in"; } }
    public override string Name { get { return "toc_player_sign_in"; } }
    public override Int32 Id { get { return 131107; } }
    public override void Load(System.IO.BinaryReader br)
    {
        type = br.ReadInt32();
        supplement = br.ReadBoolean();
        // The record layout matches one block of toc_player_signin_data.Load.
        data = new p_signin_data_toc();
        data.last_sginin_time = br.ReadInt32();
        data.signined_times = br.ReadInt32();
        data.supplement_times = br.ReadInt32();
        UInt16 rewarded_size = br.ReadUInt16();
        Int32[] rewarded_value = new Int32[rewarded_size];
        for (int i = 0; i < rewarded_size; ++i)
            rewarded_value[i] = br.ReadInt32();
        data.rewarded = rewarded_value;
        // flag comes after the variable-length rewarded list, so its position depends on
        // rewarded_size.
        flag = br.ReadInt32();
        sid = br.ReadUInt32();
    }
};
/// <summary>
/// Welfare state: a variable-length welfare_list followed by two Int32 online-time values.
/// </summary>
public class p_welfare_data_toc
{
    public Int32[] welfare_list;
    public Int32 last_online_time;
    public Int32 total_online_time;
}
/// <summary>
/// Incoming welfare_data message carrying one p_welfare_data_toc.
/// </summary>
class toc_player_welfare_data : toc_base
{
    public p_welfare_data_toc data;

    public override string Typ { get { return "player"; } }
    public override string Key { get { return "welfare_data"; } }
    public override string Name { get { return "toc_player_welfare_data"; } }
    public override Int32 Id { get { return 131108; } }
    public override void Load(System.IO.BinaryReader br)
    {
        data = new p_welfare_data_toc();
        // The list count comes first in this layout, before the two time fields.
        UInt16 welfare_list_size = br.ReadUInt16();
        Int32[] welfare_list_value = new Int32[welfare_list_size];
        for (int i = 0; i < welfare_list_size; ++i)
            welfare_list_value[i] = br.ReadInt32();
        data.welfare_list = welfare_list_value;
        data.last_online_time = br.ReadInt32();
        data.total_online_time = br.ReadInt32();
        sid = br.ReadUInt32();
    }
};
/// <summary>
/// Incoming get_welfare_reward reply: an Int32 id, then the same welfare layout that
/// toc_player_welfare_data reads.
/// </summary>
class toc_player_get_welfare_reward : toc_base
{
    public Int32 id;
    public p_welfare_data_toc data;

    public override string Typ { get { return "player"; } }
    public override string Key { get { return "get_welfare_reward"; } }
    public override string Name { get { return "toc_player_get_welfare_reward"; } }
    public override Int32 Id { get { return 131109; } }
    public override void Load(System.IO.BinaryReader br)
    {
        // id precedes the welfare block, which is the only wire difference from
        // toc_player_welfare_data.
        id = br.ReadInt32();
        data = new p_welfare_data_toc();
        UInt16 welfare_list_size = br.ReadUInt16();
        Int32[] welfare_list_value = new Int32[welfare_list_size];
        for (int i = 0; i < welfare_list_size; ++i)
            welfare_list_value[i] = br.ReadInt32();
        data.welfare_list = welfare_list_value;
        data.last_online_time = br.ReadInt32();
        data.total_online_time = br.ReadInt32();
        sid = br.ReadUInt32();
    }
};
/// <summary>
/// Incoming gm message: a count-prefixed list of named groups, each holding its own count-prefixed
/// list of command strings.
/// </summary>
class toc_player_gm : toc_base
{
    public class gm_def
    {
        public string name;
        public string[] cmds;
    };
    public gm_def[] list;

    public override string Typ { get { return "player"; } }
    public override string Key { get { return "gm"; } }
    public override string Name { get { return "toc_player_gm"; } }
    public override Int32 Id { get { return 131110; } }
    public override void Load(System.IO.BinaryReader br)
    {
        UInt16 list_size = br.ReadUInt16();
        gm_def[] list_value = new gm_def[list_size];
        for (int i = 0; i < list_size; ++i)
        {
            list_value[i] = new gm_def();
            list_value[i].name = LoadString(br);
            // Each group has its own UInt16 command count, read right after that group's name. An
            // empty group yields an empty string array.
            UInt16 cmds_size = br.ReadUInt16();
            string[] cmds_value = new string[cmds_size];
            for (int j = 0; j < cmds_size; ++j)
                cmds_value[j] = LoadString(br);
            list_value[i].cmds = cmds_value;
        }
        list = list_value;
        sid = br.ReadUInt32();
    }
};
/// <summary>
/// Incoming weapon strengthen info: weapon_id, state, level and cur_exp, then a nested awaken
/// block.
/// </summary>
class toc_player_weapon_strengthen_info : toc_base
{
    public p_weapon_strength_info_toc info;

    public override string Typ { get { return "player"; } }
    public override string Key { get { return "weapon_strengthen_info"; } }
    public override string Name { get { return "toc_player_weapon_strengthen_info"; } }
    public override Int32 Id { get { return 131111; } }
    public override void Load(System.IO.BinaryReader br)
    {
        info = new p_weapon_strength_info_toc();
        info.weapon_id = br.ReadInt32();
        info.state = br.ReadInt32();
        info.level = br.ReadInt32();
        info.cur_exp = br.ReadInt32();
        // The nested awaken block is read as level, a count-prefixed props list, then times. times
        // comes after the list, so its offset depends on props_size.
        info.awaken_data = new p_awaken_data();
        info.awaken_data.level = br.ReadInt32();
        UInt16 props_size = br.ReadUInt16();
        Int32[] props_value = new Int32[props_size];
        for (int i = 0; i < props_size; ++i)
            props_value[i] = br.ReadInt32();
        info.awaken_data.props = props_value;
        info.awaken_data.times = br.ReadInt32();
        // sid closes the message after the nested block.
        sid = br.ReadUInt32();
    }
};
