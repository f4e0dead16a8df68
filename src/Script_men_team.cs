/*
 * Defines the wire messages for the team, master/apprentice and video features. The tos_ classes
 * serialize an outgoing request in Save, and the toc_ classes rebuild an incoming reply in Load.
 * Each message reports a Typ group, a Key, a Name and a numeric Id, and a request and its matching
 * reply share one Id, as tos_master_list and toc_master_list do with 720901. Every Save and Load
 * here handles its fields in a fixed order and ends with sid, so both ends must agree on that
 * layout byte for byte. Arrays carry an unsigned 16-bit count prefix, and the p_ classes are plain
 * records that the Load methods fill in place.
 */
using UnityEngine;


#region tos

/// <summary>
/// Request that sends new team settings. Apart from the name string and sid, the body is 1 + 1 + 4
/// = 6 bytes: open as one byte, verify_join as one byte and verify_range as four. Changing any
/// field's type changes that layout.
/// </summary>
internal class tos_team_change_info : tos_base
{
    public string name;

    public bool open;

    /// <summary>
    /// Declared as byte, so BinaryWriter emits exactly one byte and the value is limited to 0–255.
    /// </summary>
    public byte verify_join;

    public int verify_range;

    override public string Typ { get { return "team"; } }

    override public string Key { get { return "change_info"; } }

    override public string Name { get { return "tos_team_change_info"; } }

    override public int Id { get { return 655379; } }

    public override void Save(System.IO.BinaryWriter bw)
    {
        // The string goes first; the server must read it before the fixed-size fields that follow
        // it.
        SaveString(bw, name);

        bw.Write(open);

        bw.Write(verify_join);

        bw.Write(verify_range);

        // sid always comes after the payload, matching the toc_ side, which reads sid last.
        bw.Write(sid);

    }
}

/// <summary>
/// Reply with no payload: Load consumes only the four-byte sid, so handlers can react only to the
/// message arriving.
/// </summary>
internal class toc_team_join : toc_base
{
    override public string Typ { get { return "team"; } }

    override public string Key { get { return "join"; } }

    override public string Name { get { return "toc_team_join"; } }

    override public int Id { get { return 655380; } }

    public override void Load(System.IO.BinaryReader br)
    {

        sid = br.ReadUInt32();

    }
}

/// <summary>
/// Asks for the member list of one team, identified by team_id as a four-byte int. It shares Id
/// 655381 with toc_team_member_list.
/// </summary>
internal class tos_team_member_list : tos_base
{
    public int team_id;

    override public string Typ { get { return "team"; } }

    override public string Key { get { return "member_list"; } }

    override public string Name { get { return "tos_team_member_list"; } }

    override public int Id { get { return 655381; } }

    public override void Save(System.IO.BinaryWriter bw)
    {

        bw.Write(team_id);

        bw.Write(sid);

    }
}

/// <summary>
/// Reply to tos_team_member_list. It decodes a counted array of members, then sid.
/// </summary>
internal class toc_team_member_list : toc_base
{
    /// <summary>
    /// One roster entry: a string followed by three four-byte ints, or 12 fixed bytes per entry.
    /// </summary>
    public class p_member
    {
        public string name;

        public int icon;

        public int level;

        public int range;
    }

    public p_member[] members;

    override public string Typ { get { return "team"; } }

    override public string Key { get { return "member_list"; } }

    override public string Name { get { return "toc_team_member_list"; } }

    override public int Id { get { return 655381; } }

    public override void Load(System.IO.BinaryReader br)
    {

        // The count is an unsigned 16-bit value, so a list holds 0–65535 entries. A count of 0
        // gives an empty array rather than null. For example, two members take 2 count bytes, then
        // two strings with 12 bytes after each, then 4 bytes of sid.
        int c1 = (int)br.ReadUInt16();
        p_member[] v1 = new p_member[c1];

        for (int i = 0; i < c1; i++)
        {
            p_member v2 = new p_member();

            // Fields are read in the exact order the server wrote them. Reordering these reads
            // misaligns every later field, including sid.
            v2.name = LoadString(br);

            v2.icon = br.ReadInt32();

            v2.level = br.ReadInt32();

            v2.range = br.ReadInt32();


            v1[i] = v2;
        }
        members = v1;

        // sid is read only after the whole array, so a mis-sized entry would corrupt this value
        // too.
        sid = br.ReadUInt32();

    }
}

#endregion // tos

#region tos

/// <summary>
/// Request to take the player with this id as master, with a free-text message. The id is an
/// eight-byte long, followed by the string.
/// </summary>
internal class tos_master_apply_master : tos_base
{
    public long id;

    public string context;

    override public string Typ { get { return "master"; } }

    override public string Key { get { return "apply_master"; } }

    override public string Name { get { return "tos_master_apply_master"; } }

    override public int Id { get { return 720897; } }

    public override void Save(System.IO.BinaryWriter bw)
    {

        bw.Write(id);

        SaveString(bw, context);

        bw.Write(sid);

    }
}

/// <summary>
/// Answer to a master application: the applicant's id, then agree as a single byte.
/// </summary>
internal class tos_master_agree_master : tos_base
{
    public long id;

    public bool agree;

    override public string Typ { get { return "master"; } }

    override public string Key { get { return "agree_master"; } }

    override public string Name { get { return "tos_master_agree_master"; } }

    override public int Id { get { return 720898; } }

    public override void Save(System.IO.BinaryWriter bw)
    {

        bw.Write(id);

        bw.Write(agree);

        bw.Write(sid);

    }
}

/// <summary>
/// Server notice for agree_master. It carries back only the id (8 bytes) and sid, not the agree
/// flag.
/// </summary>
internal class toc_master_agree_master : toc_base
{
    public long id;

    override public string Typ { get { return "master"; } }

    override public string Key { get { return "agree_master"; } }

    override public string Name { get { return "toc_master_agree_master"; } }

    override public int Id { get { return 720898; } }

    public override void Load(System.IO.BinaryReader br)
    {

        id = br.ReadInt64();

        sid = br.ReadUInt32();

    }
}

/// <summary>
/// Mirror of tos_master_apply_master for the apprentice direction, with the same layout: an
/// eight-byte id, then the context string.
/// </summary>
internal class tos_master_apply_apprentice : tos_base
{
    public long id;

    public string context;

    override public string Typ { get { return "master"; } }

    override public string Key { get { return "apply_apprentice"; } }

    override public string Name { get { return "tos_master_apply_apprentice"; } }

    override public int Id { get { return 720899; } }

    public override void Save(System.IO.BinaryWriter bw)
    {

        bw.Write(id);

        SaveString(bw, context);

        bw.Write(sid);

    }
}

/// <summary>
/// Answer to an apprentice application, with the same id-then-bool layout as
/// tos_master_agree_master.
/// </summary>
internal class tos_master_agree_apprentice : tos_base
{
    public long id;

    public bool agree;

    override public string Typ { get { return "master"; } }

    override public string Key { get { return "agree_apprentice"; } }

    override public string Name { get { return "tos_master_agree_apprentice"; } }

    override public int Id { get { return 720900; } }

    public override void Save(System.IO.BinaryWriter bw)
    {

        bw.Write(id);

        bw.Write(agree);

        bw.Write(sid);

    }
}

/// <summary>
/// Server notice for agree_apprentice, with only the id and sid.
/// </summary>
internal class toc_master_agree_apprentice : toc_base
{
    public long id;

    override public string Typ { get { return "master"; } }

    override public string Key { get { return "agree_apprentice"; } }

    override public string Name { get { return "toc_master_agree_apprentice"; } }

    override public int Id { get { return 720900; } }

    public override void Load(System.IO.BinaryReader br)
    {

        id = br.ReadInt64();

        sid = br.ReadUInt32();

    }
}

#endregion // tos


/// <summary>
/// Shared record decoded by every master reply below, each of which reads the fields in this
/// declaration order. The fixed part is 8 + 4 + 4 + 4 + 1 + 4 + 4 + 4 = 33 bytes, plus the name and
/// context strings.
/// </summary>
public class p_master_player_data
{
    public long id;

    public string name;

    public int sex;

    public int icon;

    public int level;

    /// <summary>
    /// Read with ReadBoolean, so it occupies one byte on the wire.
    /// </summary>
    public bool graduate;

    public int last_offline_time;

    public string context;

    /// <summary>
    /// The Load methods in this file read vip_level and head_frame_id unconditionally, whatever
    /// this attribute declares.
    /// </summary>
    [global::졶.NORVINOSerialize(0, false)]
    public int vip_level;

    [global::졶.NORVINOSerialize(0, false)]
    public int head_frame_id;

}

#region tos

/// <summary>
/// Request with no body beyond sid; the reply is toc_master_list.
/// </summary>
internal class tos_master_list : tos_base
{
    override public string Typ { get { return "master"; } }

    override public string Key { get { return "list"; } }

    override public string Name { get { return "tos_master_list"; } }

    override public int Id { get { return 720901; } }

    public override void Save(System.IO.BinaryWriter bw)
    {

        bw.Write(sid);

    }
}

/// <summary>
/// Reply holding three relationship lists. They are decoded back to back in the fixed order
/// master_list, apprentice_list, mate_list, and each has its own count.
/// </summary>
internal class toc_master_list : toc_base
{
    public p_master_player_data[] master_list;

    public p_master_player_data[] apprentice_list;

    public p_master_player_data[] mate_list;

    override public string Typ { get { return "master"; } }

    override public string Key { get { return "list"; } }

    override public string Name { get { return "toc_master_list"; } }

    override public int Id { get { return 720901; } }

    public override void Load(System.IO.BinaryReader br)
    {

        // First count, for master_list. Each entry is a full p_master_player_data record.
        int c1 = (int)br.ReadUInt16();
        p_master_player_data[] v1 = new p_master_player_data[c1];

        for (int i = 0; i < c1; i++)
        {
            p_master_player_data v2 = new p_master_player_data();

            v2.id = br.ReadInt64();

            v2.name = LoadString(br);

            v2.sex = br.ReadInt32();

            v2.icon = br.ReadInt32();

            v2.level = br.ReadInt32();

            v2.graduate = br.ReadBoolean();

            v2.last_offline_time = br.ReadInt32();

            v2.context = LoadString(br);

            // These two ints close each record. Dropping them would shift the next entry's id read
            // by 8 bytes.
            v2.vip_level = br.ReadInt32();

            v2.head_frame_id = br.ReadInt32();


            v1[i] = v2;
        }
        master_list = v1;

        // The second count follows directly after the last master_list entry, with no separator.
        int c2 = (int)br.ReadUInt16();
        p_master_player_data[] v3 = new p_master_player_data[c2];

        for (int i = 0; i < c2; i++)
        {
            p_master_player_data v4 = new p_master_player_data();

            v4.id = br.ReadInt64();

            v4.name = LoadString(br);

            v4.sex = br.ReadInt32();

            v4.icon = br.ReadInt32();

            v4.level = br.ReadInt32();

            v4.graduate = br.ReadBoolean();

            v4.last_offline_time = br.ReadInt32();

            v4.context = LoadString(br);

            v4.vip_level = br.ReadInt32();

            v4.head_frame_id = br.ReadInt32();


            v3[i] = v4;
        }
        apprentice_list = v3;

        // Third count, for mate_list. It can be 0 even when the earlier lists are not.
        int c3 = (int)br.ReadUInt16();
        p_master_player_data[] v5 = new p_master_player_data[c3];

        for (int i = 0; i < c3; i++)
        {
            p_master_player_data v6 = new p_master_player_data();

            v6.id = br.ReadInt64();

            v6.name = LoadString(br);

            v6.sex = br.ReadInt32();

            v6.icon = br.ReadInt32();

            v6.level = br.ReadInt32();

            v6.graduate = br.ReadBoolean();

            v6.last_offline_time = br.ReadInt32();

            v6.context = LoadString(br);

            v6.vip_level = br.ReadInt32();

            v6.head_frame_id = br.ReadInt32();


            v5[i] = v6;
        }
        mate_list = v5;

        // sid closes the message after all three lists.
        sid = br.ReadUInt32();

    }
}

/// <summary>
/// Request with no body; the reply is toc_master_apply_list.
/// </summary>
internal class tos_master_apply_list : tos_base
{
    override public string Typ { get { return "master"; } }

    override public string Key { get { return "apply_list"; } }

    override public string Name { get { return "tos_master_apply_list"; } }

    override public int Id { get { return 720902; } }

    public override void Save(System.IO.BinaryWriter bw)
    {

        bw.Write(sid);

    }
}

/// <summary>
/// Pending applications, split into two lists that are decoded in the order master_list then
/// apprentice_list, each with a 16-bit count.
/// </summary>
internal class toc_master_apply_list : toc_base
{
    public p_master_player_data[] master_list;

    public p_master_player_data[] apprentice_list;

    override public string Typ { get { return "master"; } }

    override public string Key { get { return "apply_list"; } }

    override public string Name { get { return "toc_master_apply_list"; } }

    override public int Id { get { return 720902; } }

    public override void Load(System.IO.BinaryReader br)
    {

        int c1 = (int)br.ReadUInt16();
        p_master_player_data[] v1 = new p_master_player_data[c1];

        for (int i = 0; i < c1; i++)
        {
            p_master_player_data v2 = new p_master_player_data();

            v2.id = br.ReadInt64();

            v2.name = LoadString(br);

            v2.sex = br.ReadInt32();

            v2.icon = br.ReadInt32();

            v2.level = br.ReadInt32();

            v2.graduate = br.ReadBoolean();

            v2.last_offline_time = br.ReadInt32();

            v2.context = LoadString(br);

            v2.vip_level = br.ReadInt32();

            v2.head_frame_id = br.ReadInt32();


            v1[i] = v2;
        }
        master_list = v1;

        // The apprentice count is read right after the final master entry.
        int c2 = (int)br.ReadUInt16();
        p_master_player_data[] v3 = new p_master_player_data[c2];

        for (int i = 0; i < c2; i++)
        {
            p_master_player_data v4 = new p_master_player_data();

            v4.id = br.ReadInt64();

            v4.name = LoadString(br);

            v4.sex = br.ReadInt32();

            v4.icon = br.ReadInt32();

            v4.level = br.ReadInt32();

            v4.graduate = br.ReadBoolean();

            v4.last_offline_time = br.ReadInt32();

            v4.context = LoadString(br);

            v4.vip_level = br.ReadInt32();

            v4.head_frame_id = br.ReadInt32();


            v3[i] = v4;
        }
        apprentice_list = v3;

        sid = br.ReadUInt32();

    }
}

/// <summary>
/// Single-application notice. It starts with the is_master flag, then one embedded record.
/// </summary>
internal class toc_master_apply_info : toc_base
{
    public bool is_master;

    public p_master_player_data info;

    override public string Typ { get { return "master"; } }

    override public string Key { get { return "apply_info"; } }

    override public string Name { get { return "toc_master_apply_info"; } }

    override public int Id { get { return 720903; } }

    public override void Load(System.IO.BinaryReader br)
    {

        // One byte. ReadBoolean treats any nonzero byte as true.
        is_master = br.ReadBoolean();


        // The embedded record has no count or presence marker, so info is never null after Load.
        // Its fields follow the same order as the array entries elsewhere.
        p_master_player_data v1 = new p_master_player_data();

        v1.id = br.ReadInt64();

        v1.name = LoadString(br);

        v1.sex = br.ReadInt32();

        v1.icon = br.ReadInt32();

        v1.level = br.ReadInt32();

        v1.graduate = br.ReadBoolean();

        v1.last_offline_time = br.ReadInt32();

        v1.context = LoadString(br);

        v1.vip_level = br.ReadInt32();

        v1.head_frame_id = br.ReadInt32();
        info = v1;


        sid = br.ReadUInt32();

    }
}

/// <summary>
/// Request with no target id, unlike tos_master_kick_apprentice, which names the apprentice by id.
/// </summary>
internal class tos_master_kick_master : tos_base
{
    override public string Typ { get { return "master"; } }

    override public string Key { get { return "kick_master"; } }

    override public string Name { get { return "tos_master_kick_master"; } }

    override public int Id { get { return 720904; } }

    public override void Save(System.IO.BinaryWriter bw)
    {

        bw.Write(sid);

    }
}

/// <summary>
/// Removes one apprentice, identified by an eight-byte id.
/// </summary>
internal class tos_master_kick_apprentice : tos_base
{
    public long id;

    override public string Typ { get { return "master"; } }

    override public string Key { get { return "kick_apprentice"; } }

    override public string Name { get { return "tos_master_kick_apprentice"; } }

    override public int Id { get { return 720905; } }

    public override void Save(System.IO.BinaryWriter bw)
    {

        bw.Write(id);

        bw.Write(sid);

    }
}

/// <summary>
/// Request with no body; the reply is toc_master_recom_master_list.
/// </summary>
internal class tos_master_recom_master_list : tos_base
{
    override public string Typ { get { return "master"; } }

    override public string Key { get { return "recom_master_list"; } }

    override public string Name { get { return "tos_master_recom_master_list"; } }

    override public int Id { get { return 720906; } }

    public override void Save(System.IO.BinaryWriter bw)
    {

        bw.Write(sid);

    }
}

/// <summary>
/// Recommended masters as a single counted list of full player records, then sid.
/// </summary>
internal class toc_master_recom_master_list : toc_base
{
    public p_master_player_data[] list;

    override public string Typ { get { return "master"; } }

    override public string Key { get { return "recom_master_list"; } }

    override public string Name { get { return "toc_master_recom_master_list"; } }

    override public int Id { get { return 720906; } }

    public override void Load(System.IO.BinaryReader br)
    {

        // A zero count leaves list as an empty array.
        int c1 = (int)br.ReadUInt16();
        p_master_player_data[] v1 = new p_master_player_data[c1];

        for (int i = 0; i < c1; i++)
        {
            p_master_player_data v2 = new p_master_player_data();

            v2.id = br.ReadInt64();

            v2.name = LoadString(br);

            v2.sex = br.ReadInt32();

            v2.icon = br.ReadInt32();

            v2.level = br.ReadInt32();

            v2.graduate = br.ReadBoolean();

            v2.last_offline_time = br.ReadInt32();

            v2.context = LoadString(br);

            v2.vip_level = br.ReadInt32();

            v2.head_frame_id = br.ReadInt32();


            v1[i] = v2;
        }
        list = v1;

        sid = br.ReadUInt32();

    }
}

/// <summary>
/// Request with no body; the reply is toc_master_recom_apprentice_list.
/// </summary>
internal class tos_master_recom_apprentice_list : tos_base
{
    override public string Typ { get { return "master"; } }

    override public string Key { get { return "recom_apprentice_list"; } }

    override public string Name { get { return "tos_master_recom_apprentice_list"; } }

    override public int Id { get { return 720907; } }

    public override void Save(System.IO.BinaryWriter bw)
    {

        bw.Write(sid);

    }
}

/// <summary>
/// Recommended apprentices, with the same layout as toc_master_recom_master_list.
/// </summary>
internal class toc_master_recom_apprentice_list : toc_base
{
    public p_master_player_data[] list;

    override public string Typ { get { return "master"; } }

    override public string Key { get { return "recom_apprentice_list"; } }

    override public string Name { get { return "toc_master_recom_apprentice_list"; } }

    override public int Id { get { return 720907; } }

    public override void Load(System.IO.BinaryReader br)
    {

        int c1 = (int)br.ReadUInt16();
        p_master_player_data[] v1 = new p_master_player_data[c1];

        for (int i = 0; i < c1; i++)
        {
            p_master_player_data v2 = new p_master_player_data();

            v2.id = br.ReadInt64();

            v2.name = LoadString(br);

            v2.sex = br.ReadInt32();

            v2.icon = br.ReadInt32();

            v2.level = br.ReadInt32();

            v2.graduate = br.ReadBoolean();

            v2.last_offline_time = br.ReadInt32();

            v2.context = LoadString(br);

            v2.vip_level = br.ReadInt32();

            v2.head_frame_id = br.ReadInt32();


            v1[i] = v2;
        }
        list = v1;

        sid = br.ReadUInt32();

    }
}

/// <summary>
/// Request with no body; the reply is toc_master_info.
/// </summary>
internal class tos_master_info : tos_base
{
    override public string Typ { get { return "master"; } }

    override public string Key { get { return "info"; } }

    override public string Name { get { return "tos_master_info"; } }

    override public int Id { get { return 720908; } }

    public override void Save(System.IO.BinaryWriter bw)
    {

        bw.Write(sid);

    }
}

/// <summary>
/// The player's own master profile: one record read inline, then two one-byte flags.
/// </summary>
internal class toc_master_info : toc_base
{
    public p_master_player_data info;

    public bool disable_recieve_apply;

    public bool can_be_master;

    override public string Typ { get { return "master"; } }

    override public string Key { get { return "info"; } }

    override public string Name { get { return "toc_master_info"; } }

    override public int Id { get { return 720908; } }

    public override void Load(System.IO.BinaryReader br)
    {


        // The record comes first. The two flags start only after its 33 fixed bytes and two
        // strings.
        p_master_player_data v1 = new p_master_player_data();

        v1.id = br.ReadInt64();

        v1.name = LoadString(br);

        v1.sex = br.ReadInt32();

        v1.icon = br.ReadInt32();

        v1.level = br.ReadInt32();

        v1.graduate = br.ReadBoolean();

        v1.last_offline_time = br.ReadInt32();

        v1.context = LoadString(br);

        v1.vip_level = br.ReadInt32();

        v1.head_frame_id = br.ReadInt32();
        info = v1;



        // The flag order matters: disable_recieve_apply is read before can_be_master.
        disable_recieve_apply = br.ReadBoolean();


        can_be_master = br.ReadBoolean();


        // sid follows the two flags.
        sid = br.ReadUInt32();

    }
}

/// <summary>
/// Notice with no payload; Load reads only sid.
/// </summary>
internal class toc_master_update_info : toc_base
{
    override public string Typ { get { return "master"; } }

    override public string Key { get { return "update_info"; } }

    override public string Name { get { return "toc_master_update_info"; } }

    override public int Id { get { return 720909; } }

    public override void Load(System.IO.BinaryReader br)
    {

        sid = br.ReadUInt32();

    }
}

/// <summary>
/// Turns incoming applications on or off with one flag.
/// </summary>
internal class tos_master_disable_recieve_apply : tos_base
{
    public bool disable_recieve_apply;

    override public string Typ { get { return "master"; } }

    override public string Key { get { return "disable_recieve_apply"; } }

    override public string Name { get { return "tos_master_disable_recieve_apply"; } }

    override public int Id { get { return 720910; } }

    public override void Save(System.IO.BinaryWriter bw)
    {

        // BinaryWriter writes a bool as a single byte, 1 or 0.
        bw.Write(disable_recieve_apply); // bool

        bw.Write(sid);

    }
}

#endregion // tos


/// <summary>
/// Player summary embedded once in each video history entry. It is read as an eight-byte id, a
/// string, then three four-byte ints.
/// </summary>
public class p_video_player
{
    public long player_id;

    public string name;

    public int icon;

    [global::졶.NORVINOSerialize(0, false)]
    public int vip_level;

    [global::졶.NORVINOSerialize(0, false)]
    public int head_frame_id;

}

/// <summary>
/// One history entry: two strings, three ints, then one nested player record read inline.
/// </summary>
public class p_video_history
{
    public string id;

    public string game_mode;

    public int map;

    public int time;

    public int watch_times;

    public p_video_player player;

}

#region tos

/// <summary>
/// Paged query for history: game_mode as a string, then level and page as four-byte ints.
/// </summary>
internal class tos_video_history_list : tos_base
{
    public string game_mode;

    public int level;

    public int page;

    override public string Typ { get { return "video"; } }

    override public string Key { get { return "history_list"; } }

    override public string Name { get { return "tos_video_history_list"; } }

    override public int Id { get { return 786433; } }

    public override void Save(System.IO.BinaryWriter bw)
    {

        SaveString(bw, game_mode);

        bw.Write(level);

        bw.Write(page);

        bw.Write(sid);

    }
}

/// <summary>
/// Reply that echoes game_mode, level and page from the request, then adds total_page and the
/// entries for that page.
/// </summary>
internal class toc_video_history_list : toc_base
{
    public string game_mode;

    public int level;

    public int page;

    public int total_page;

    public p_video_history[] list;

    override public string Typ { get { return "video"; } }

    override public string Key { get { return "history_list"; } }

    override public string Name { get { return "toc_video_history_list"; } }

    override public int Id { get { return 786433; } }

    public override void Load(System.IO.BinaryReader br)
    {

        game_mode = LoadString(br);

        level = br.ReadInt32();

        page = br.ReadInt32();

        // total_page is read before the list count, so the header is a string followed by three
        // ints.
        total_page = br.ReadInt32();

        // Entry count for this page, 0–65535. A page with no entries gives an empty array.
        int c1 = (int)br.ReadUInt16();
        p_video_history[] v1 = new p_video_history[c1];

        for (int i = 0; i < c1; i++)
        {
            p_video_history v2 = new p_video_history();

            // Each entry starts with two strings, so its size varies with their lengths.
            v2.id = LoadString(br);

            v2.game_mode = LoadString(br);

            v2.map = br.ReadInt32();

            v2.time = br.ReadInt32();

            v2.watch_times = br.ReadInt32();

            // The nested player has no count or presence flag, so each entry always gets a
            // non-null player.
            p_video_player v3 = new p_video_player();
            v3.player_id = br.ReadInt64();

            v3.name = LoadString(br);

            v3.icon = br.ReadInt32();

            v3.vip_level = br.ReadInt32();

            v3.head_frame_id = br.ReadInt32();
            v2.player = v3;


            v1[i] = v2;
        }
        list = v1;

        sid = br.ReadUInt32();

    }
}

/// <summary>
/// Sends one video id, as a string, to be counted as viewed.
/// </summary>
internal class tos_video_add_view_count : tos_base
{
    public string id;

    override public string Typ { get { return "video"; } }

    override public string Key { get { return "add_view_count"; } }

    override public string Name { get { return "tos_video_add_view_count"; } }

    override public int Id { get { return 786434; } }

    public override void Save(System.IO.BinaryWriter bw)
    {

        SaveString(bw, id);

        bw.Write(sid);

    }
}

#endregion // tos


/// <summary>
/// One recorded message: a four-byte float offset followed by a string payload.
/// </summary>
public class p_video_msg
{
    public float pass_time;

    public string data;

}

/// <summary>
/// Replay payload as two separate counted lists: scene_datas first, then broadcast_datas.
/// </summary>
internal class toc_video_data : toc_base
{
    public p_video_msg[] scene_datas;

    public p_video_msg[] broadcast_datas;

    override public string Typ { get { return "video"; } }

    override public string Key { get { return "data"; } }

    override public string Name { get { return "toc_video_data"; } }

    override public int Id { get { return 786435; } }

    public override void Load(System.IO.BinaryReader br)
    {

        // Count for scene_datas. Each entry takes 4 bytes for pass_time plus the string.
        int c1 = (int)br.ReadUInt16();
        p_video_msg[] v1 = new p_video_msg[c1];

        for (int i = 0; i < c1; i++)
        {
            p_video_msg v2 = new p_video_msg();

            // ReadSingle reads a four-byte little-endian IEEE float.
            v2.pass_time = br.ReadSingle();

            v2.data = LoadString(br);


            v1[i] = v2;
        }
        scene_datas = v1;

        // The broadcast count comes right after the last scene entry.
        int c2 = (int)br.ReadUInt16();
        p_video_msg[] v3 = new p_video_msg[c2];

        for (int i = 0; i < c2; i++)
        {
            p_video_msg v4 = new p_video_msg();

            v4.pass_time = br.ReadSingle();

            v4.data = LoadString(br);


            v3[i] = v4;
        }
        broadcast_datas = v3;

        // sid is read last, after both lists.
        sid = br.ReadUInt32();

    }
}
