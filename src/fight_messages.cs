/*
 * Declares fixed-layout binary messages for the fight group. Types with Save write their fields in
 * order to a BinaryWriter, and types with Load read fields back in order from a BinaryReader, so
 * the statement order inside each method is the wire format. Each type reports its group, key,
 * name and numeric Id through overrides, and a write type and a read type with the same key share
 * one Id. Arrays travel as a 16-bit count followed by their elements, Vector3 values as three
 * floats in x, y, z order, and every message ends with sid. Types deriving from toc_fight_base
 * also read from and msgId just before sid.
 */
using UnityEngine;
using System.IO;

/// <summary>
/// Largest reader in the file. It reads three scalars, a counted list of SettleInfo records, a
/// counted list of board entries, then a seed, a scene string and sid. Every field sits at a
/// position set by all the reads before it, so a change to either record layout shifts every later
/// read.
/// </summary>
class toc_fight_end_settle : toc_base
{
    public int win_camp;
    public int level;
    public float next_match_time;
    /// <summary>
    /// Filled only by Load. A count of zero on the wire gives an empty array rather than null.
    /// </summary>
    public ProtoDefs.SettleInfo[] info;
    [global::졶.NORVINOSerialize("{}",true)]
    public p_end_board_info[] board_list;
    public int rand_seed;
    public string scene_type;

    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "end_settle"; } }
    public override string Name { get { return "toc_fight_end_settle"; } }
    /// <summary>
    /// The same Id and key as tos_fight_end_settle, whose Save writes only win_camp and sid, so the
    /// two directions of this key do not share a body.
    /// </summary>
    public override int Id { get { return 262268; } }
    /// <summary>
    /// Reads three fixed scalars first: win_camp and level as Int32, then next_match_time as a
    /// 4-byte float.
    /// </summary>
    public override void Load(System.IO.BinaryReader br)
    {
        this.win_camp = br.ReadInt32();
        this.level = br.ReadInt32();
        this.next_match_time = br.ReadSingle();
        {
            // The count is an unsigned 16-bit value, so it ranges from 0 to 65535. The array is
            // sized from it before any element is read, and the loop then consumes exactly that
            // many records.
            var len=br.ReadUInt16();
            var ary = new ProtoDefs.SettleInfo[len];
            for (int i = 0; i < len; ++i)
            {
                // A new SettleInfo is created on every pass, so each array slot holds its own
                // object.
                ProtoDefs.SettleInfo item = new ProtoDefs.SettleInfo();
                // Each SettleInfo entry has a fixed layout of 38 values, 7 extras and one
                // trailing string. The Int32/Single mix is positional: reading a float slot as an
                // int keeps the byte count the same but produces garbage, so the types must follow
                // the sender exactly.
                item.actor= br.ReadInt32();
                item.player_id= br.ReadInt32();
                item.life_time= br.ReadSingle();
                item.hero_id= br.ReadInt32();
                item.rank= br.ReadInt32();
                item.score= br.ReadInt32();
                item.used_seconds= br.ReadSingle();
                item.score_rank= br.ReadInt32();
                item.value9= br.ReadSingle();
                item.newbie= br.ReadInt32();
                item.value11= br.ReadSingle();
                item.newbie_rank= br.ReadInt32();
                item.value13= br.ReadSingle();
                item.head_kills= br.ReadInt32();
                item.value15= br.ReadSingle();
                item.value16= br.ReadSingle();
                item.tower= br.ReadInt32();
                item.tower_rank= br.ReadInt32();
                item.value19= br.ReadSingle();
                item.headed= br.ReadInt32();
                item.headed_rank= br.ReadInt32();
                item.used_seconds_rank= br.ReadInt32();
                item.add_degree= br.ReadInt32();
                item.current_degree= br.ReadInt32();
                item.value25= br.ReadInt32();
                item.value26= br.ReadInt32();
                item.value27= br.ReadInt32();
                item.value28= br.ReadInt32();
                item.value29= br.ReadInt32();
                item.value30= br.ReadInt32();
                item.value31= br.ReadInt32();
                item.value32= br.ReadInt32();
                item.value33= br.ReadInt32();
                item.value34= br.ReadSingle();
                item.value35= br.ReadInt32();
                item.value36= br.ReadInt32();
                item.value37= br.ReadInt32();
                item.value38= br.ReadInt32();
                item.extra1 = br.ReadInt32();
                item.extra2 = br.ReadInt32();
                item.extra3 = br.ReadInt32();
                item.extra4 = br.ReadInt32();
                item.extra5 = br.ReadInt32();
                item.extra6 = br.ReadInt32();
                item.extra7 = br.ReadInt32();
                // teamName is the only variable-length part of a SettleInfo record and comes after
                // extra7. Its length is handled inside toc_base.LoadString, so the next record
                // starts wherever that call stops reading.
                item.teamName=toc_base.LoadString(br);
                ary[i]=item;
            }
            // The array is assigned only after the whole loop finishes. If a read throws partway
            // through, info keeps whatever value it had before Load.
            this.info = ary;
        }
        {
            // The board list has its own 16-bit count, read only after the last SettleInfo record.
            var len=br.ReadUInt16();
            var ary = new p_end_board_info[len];
            for (int i = 0; i < len; ++i)
            {
                p_end_board_info item = new p_end_board_info();
                // Each board entry is an Int32, a string and two floats. Because of the string,
                // the entry size is not fixed and the list can only be walked entry by entry.
                item.actor = br.ReadInt32();
                item.data_key = toc_base.LoadString(br);
                item.data1 = br.ReadSingle();
                item.data2 = br.ReadSingle();
                ary[i]=item;
            }
            this.board_list = ary;
        }
        // rand_seed and scene_type follow both lists, so they are reached only after every record
        // above has been consumed at its exact size.
        this.rand_seed = br.ReadInt32();
        this.scene_type = toc_base.LoadString(br);
        // sid closes the message. It is read last in every Load and written last in every Save in
        // this file.
        this.sid = br.ReadUInt32();
    }
}

/// <summary>
/// A fixed layout of eight Int32 values followed by a UInt32 sid. That makes the body 8 × 4 + 4 =
/// 36 bytes, with no counts or strings.
/// </summary>
class toc_fight_end_settle_reward : toc_base
{
    public int add_exp;
    public int add_coin;
    public int week_exp;
    public int week_coin;
    public int honor2add;
    public int honor_old;
    public int corps_coin;
    public int add_runechip;

    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "end_settle_reward"; } }
    public override string Name { get { return "toc_fight_end_settle_reward"; } }
    public override int Id { get { return 262269; } }
    public override void Load(System.IO.BinaryReader br)
    {
        // The reads run in declaration order. Swapping any two lines here would silently exchange
        // those values, because every slot is a 4-byte Int32.
        this.add_exp = br.ReadInt32();
        this.add_coin = br.ReadInt32();
        this.week_exp = br.ReadInt32();
        this.week_coin = br.ReadInt32();
        this.honor2add = br.ReadInt32();
        this.honor_old = br.ReadInt32();
        this.corps_coin = br.ReadInt32();
        this.add_runechip = br.ReadInt32();
        this.sid = br.ReadUInt32();
    }
}

/// <summary>
/// Writes only win_camp and sid under the Id that toc_fight_end_settle reads with a much larger
/// layout.
/// </summary>
class tos_fight_end_settle : tos_base
{
    public int win_camp;

    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "end_settle"; } }
    public override string Name { get { return "tos_fight_end_settle"; } }
    public override int Id { get { return 262268; } }
    public override void Save(System.IO.BinaryWriter bw)
    {
        // BinaryWriter.Write(int) emits 4 little-endian bytes, matching the ReadInt32 that the
        // read side uses for the same field name.
        bw.Write(this.win_camp);
        bw.Write(this.sid);
    }
}

/// <summary>
/// Writes camp, robot_id, name and sid. The read type with the same Id expects an extra Int32,
/// actor, ahead of these same three fields.
/// </summary>
class tos_fight_add_robot : tos_base
{
    public int camp;
    public int robot_id;
    public string name;

    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "add_robot"; } }
    public override string Name { get { return "tos_fight_add_robot"; } }
    public override int Id { get { return 262270; } }
    public override void Save(System.IO.BinaryWriter bw)
    {
        bw.Write(this.camp);
        bw.Write(this.robot_id);
        // A string goes through tos_base.SaveString on this side. The read side of this key takes
        // the same slot with toc_base.LoadString.
        tos_base.SaveString(bw, this.name);
        bw.Write(this.sid);
    }
}

/// <summary>
/// Reads actor first, then the three fields that tos_fight_add_robot writes, then sid.
/// </summary>
class toc_fight_add_robot : toc_base
{
    public int actor;
    public int camp;
    public int robot_id;
    public string name;

    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "add_robot"; } }
    public override string Name { get { return "toc_fight_add_robot"; } }
    public override int Id { get { return 262270; } }
    public override void Load(System.IO.BinaryReader br)
    {
        this.actor = br.ReadInt32();
        this.camp = br.ReadInt32();
        this.robot_id = br.ReadInt32();
        this.name = toc_base.LoadString(br);
        this.sid = br.ReadUInt32();
    }
}

/// <summary>
/// Three Int32 values and sid, 16 bytes in all as read.
/// </summary>
class toc_fight_use_lifebag : toc_base
{
    public int actor;
    public int bag;
    public int cd;

    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "use_lifebag"; } }
    public override string Name { get { return "toc_fight_use_lifebag"; } }
    public override int Id { get { return 262271; } }
    public override void Load(System.IO.BinaryReader br)
    {
        this.actor = br.ReadInt32();
        this.bag = br.ReadInt32();
        this.cd = br.ReadInt32();
        this.sid = br.ReadUInt32();
    }
}

/// <summary>
/// Two Int32 values, hero_id then misc, followed by sid.
/// </summary>
class toc_fight_misc_data : toc_base
{
    public int hero_id;
    public int misc;

    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "misc_data"; } }
    public override string Name { get { return "toc_fight_misc_data"; } }
    public override int Id { get { return 262272; } }
    public override void Load(System.IO.BinaryReader br)
    {
        this.hero_id = br.ReadInt32();
        this.misc = br.ReadInt32();
        this.sid = br.ReadUInt32();
    }
}

/// <summary>
/// The body is one float, timeStamp, followed by sid.
/// </summary>
class tos_fight_poweron : tos_base
{
    public float timeStamp;

    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "poweron"; } }
    public override string Name { get { return "tos_fight_poweron"; } }
    public override int Id { get { return 262273; } }
    public override void Save(System.IO.BinaryWriter bw)
    {
        bw.Write(this.timeStamp);
        bw.Write(this.sid);
    }
}

/// <summary>
/// Derives from toc_fight_base, so after its own timeStamp it also reads from and msgId before sid.
/// </summary>
class toc_fight_poweron : toc_fight_base
{
    public float timeStamp;

    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "poweron"; } }
    public override string Name { get { return "toc_fight_poweron"; } }
    public override int Id { get { return 262273; } }
    public override void Load(System.IO.BinaryReader br)
    {
        this.timeStamp = br.ReadSingle();
        // from and msgId are fields of toc_fight_base. Every reader in this file that derives from
        // it fills them after its own payload and before sid.
        this.from = br.ReadInt32();
        this.msgId = br.ReadUInt32();
        this.sid = br.ReadUInt32();
    }
}

/// <summary>
/// Sends timeStamp, firePose, a direction vector and bullet_id. toc_fight_poweroff reads the same
/// four fields back in the same order.
/// </summary>
class tos_fight_poweroff : tos_base
{
    public float timeStamp;
    public int firePose;
    public Vector3 fireDir;
    public int bullet_id;

    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "poweroff"; } }
    public override string Name { get { return "tos_fight_poweroff"; } }
    public override int Id { get { return 262274; } }
    public override void Save(System.IO.BinaryWriter bw)
    {
        bw.Write(this.timeStamp);
        bw.Write(this.firePose);
        {
            // The Vector3 is written as three separate floats rather than as one value, so the
            // reader must rebuild it in the same x, y, z order.
            var val = this.fireDir;
            bw.Write(val.x);
            bw.Write(val.y);
            bw.Write(val.z);
        }
        bw.Write(this.bullet_id);
        bw.Write(this.sid);
    }
}

/// <summary>
/// Mirrors tos_fight_poweroff, then reads the toc_fight_base fields.
/// </summary>
class toc_fight_poweroff : toc_fight_base
{
    public float timeStamp;
    public int firePose;
    public Vector3 fireDir;
    public int bullet_id;

    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "poweroff"; } }
    public override string Name { get { return "toc_fight_poweroff"; } }
    public override int Id { get { return 262274; } }
    public override void Load(System.IO.BinaryReader br)
    {
        this.timeStamp = br.ReadSingle();
        this.firePose = br.ReadInt32();
        {
            // The Vector3 is built in a local and assigned to fireDir once, after all three
            // components are read.
            var val=new Vector3 ();
            val.x = br.ReadSingle();
            val.y = br.ReadSingle();
            val.z = br.ReadSingle();
            this.fireDir = val;
        }
        // Traced sizes: the payload is 4 + 4 + 12 + 4 = 24 bytes, and from, msgId and sid add 12
        // more, so a full message is 36 bytes.
        this.bullet_id = br.ReadInt32();
        this.from = br.ReadInt32();
        this.msgId = br.ReadUInt32();
        this.sid = br.ReadUInt32();
    }
}

/// <summary>
/// One hit record. tos_fight_bowfire writes it as id, the three floats of pos, then bodyPart, which
/// is 20 bytes per hit.
/// </summary>
class p_bowhit_info_toc
{
    public int id;
    public Vector3 pos;
    public int bodyPart;
}

class tos_fight_bowfire : tos_base
{
    public p_bowhit_info_toc[] hitList;
    public Vector3 fromPos;
    public int bullet_id;
    public Vector3 firePos;

    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "bowfire"; } }
    public override string Name { get { return "tos_fight_bowfire"; } }
    public override int Id { get { return 262275; } }
    /// <summary>
    /// Traced sizes: with three hits, the hit list takes 2 + 3 × 20 = 62 bytes. fromPos, bullet_id
    /// and firePos then add 12 + 4 + 12 = 28 bytes, so 90 bytes come before sid.
    /// </summary>
    public override void Save(System.IO.BinaryWriter bw)
    {
        {
            var ary1 = this.hitList;
            // hitList must be non-null and hold at most 32767 entries. The length is then narrowed
            // to ushort for the count prefix.
            tos_base.Assert(ary1 != null, "null value: this.hitList");
            tos_base.Assert(ary1.Length <= 32767, "this.hitList length out of range:", ary1.Length);
            bw.Write((ushort)ary1.Length);
            for (int idx2 = 0; idx2 < ary1.Length; ++idx2)
            {
                var val = ary1[idx2];
                // Each element is checked for null before its fields are written.
                tos_base.Assert(val != null, "null value: ary1[idx2]");
                bw.Write(val.id);
                {
                    var val2 = val.pos;
                    bw.Write(val2.x);
                    bw.Write(val2.y);
                    bw.Write(val2.z);
                }
                bw.Write(val.bodyPart);
            }
        }
        {
            // fromPos, bullet_id and firePos come after the whole hit list. The receiver can reach
            // them only by first walking every hit.
            var val = this.fromPos;
            bw.Write(val.x);
            bw.Write(val.y);
            bw.Write(val.z);
        }
        bw.Write(this.bullet_id);
        {
            var val = this.firePos;
            bw.Write(val.x);
            bw.Write(val.y);
            bw.Write(val.z);
        }
        bw.Write(this.sid);
    }
}

/// <summary>
/// A record decoded field by field inside toc_fight_special_actor_list, _join and _update. All
/// three take the same order: five Int32 values, a counted float array, a counted life_info array,
/// then custom_state.
/// </summary>
class p_special_actor_toc
{
    public int id;
    public int hero_id;
    public int owner;
    public int state;
    public int life;
    /// <summary>
    /// A counted float array taken from the wire, not a Vector3, so its length can differ between
    /// records.
    /// </summary>
    public float[] pos;
    public p_life_info[] life_info;
    public int custom_state;
}

/// <summary>
/// A 16-bit count of special actor records follows, each in the p_special_actor_toc layout, and sid
/// comes last.
/// </summary>
class toc_fight_special_actor_list : toc_base
{
    public p_special_actor_toc[] list;

    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "special_actor_list"; } }
    public override string Name { get { return "toc_fight_special_actor_list"; } }
    public override int Id { get { return 262276; } }
    public override void Load(System.IO.BinaryReader br)
    {
        {
            // Example of record size: five Int32 values take 20 bytes. Three pos floats take 2 +
            // 12 bytes, and one life_info entry takes 2 + 16 bytes. Adding custom_state gives 20 +
            // 14 + 18 + 4 = 56 bytes for that record.
            var len=br.ReadUInt16();
            var ary = new p_special_actor_toc[len];
            for (int i = 0; i < len; ++i)
            {
                p_special_actor_toc item = new p_special_actor_toc();
                item.id = br.ReadInt32();
                item.hero_id = br.ReadInt32();
                item.owner = br.ReadInt32();
                item.state = br.ReadInt32();
                item.life = br.ReadInt32();
                {
                    // Each record carries its own pos count, read afresh for every actor. A count
                    // of zero gives an empty array.
                    var len2=br.ReadUInt16();
                    var ary2 = new float[len2];
                    for (int i2 = 0; i2 < len2; ++i2)
                    {
                        ary2[i2] = br.ReadSingle();
                    }
                    item.pos = ary2;
                }
                {
                    // Each life_info entry is two floats, life and life_max, then two Int32
                    // recover values, which is 16 bytes per entry.
                    var len2=br.ReadUInt16();
                    var ary2 = new p_life_info[len2];
                    for (int i2 = 0; i2 < len2; ++i2)
                    {
                        p_life_info item2 = new p_life_info();
                        item2.life = br.ReadSingle();
                        item2.life_max = br.ReadSingle();
                        item2.recover_speed = br.ReadInt32();
                        item2.recover_max_speed = br.ReadInt32();
                        ary2[i2]=item2;
                    }
                    item.life_info = ary2;
                }
                // custom_state follows both arrays, so it lands correctly only if both counts
                // above were consumed in full.
                item.custom_state = br.ReadInt32();
                ary[i]=item;
            }
            this.list = ary;
        }
        this.sid = br.ReadUInt32();
    }
}

/// <summary>
/// Decodes exactly one special actor record with no count prefix. The decoding repeats the
/// per-entry code of the list reader, so a layout change must be made in all three readers.
/// </summary>
class toc_fight_special_actor_join : toc_base
{
    public p_special_actor_toc actor;

    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "special_actor_join"; } }
    public override string Name { get { return "toc_fight_special_actor_join"; } }
    public override int Id { get { return 262277; } }
    public override void Load(System.IO.BinaryReader br)
    {
        {
            // A single record follows directly, in the same field order as each entry of
            // toc_fight_special_actor_list.
            p_special_actor_toc st=new p_special_actor_toc ();
            st.id = br.ReadInt32();
            st.hero_id = br.ReadInt32();
            st.owner = br.ReadInt32();
            st.state = br.ReadInt32();
            st.life = br.ReadInt32();
            {
                var len2=br.ReadUInt16();
                var ary2 = new float[len2];
                for (int i2 = 0; i2 < len2; ++i2)
                {
                    ary2[i2] = br.ReadSingle();
                }
                st.pos = ary2;
            }
            {
                var len2=br.ReadUInt16();
                var ary2 = new p_life_info[len2];
                for (int i2 = 0; i2 < len2; ++i2)
                {
                    p_life_info item2 = new p_life_info();
                    item2.life = br.ReadSingle();
                    item2.life_max = br.ReadSingle();
                    item2.recover_speed = br.ReadInt32();
                    item2.recover_max_speed = br.ReadInt32();
                    ary2[i2]=item2;
                }
                st.life_info = ary2;
            }
            st.custom_state = br.ReadInt32();
            this.actor=st;
        }
        this.sid = br.ReadUInt32();
    }
}

/// <summary>
/// The body is only an Int32 id and sid.
/// </summary>
class toc_fight_special_actor_leave : toc_base
{
    public int id;

    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "special_actor_leave"; } }
    public override string Name { get { return "toc_fight_special_actor_leave"; } }
    public override int Id { get { return 262278; } }
    public override void Load(System.IO.BinaryReader br)
    {
        this.id = br.ReadInt32();
        this.sid = br.ReadUInt32();
    }
}

/// <summary>
/// Reads the same single-record layout as toc_fight_special_actor_join. Only the key and Id differ.
/// </summary>
class toc_fight_special_actor_update : toc_base
{
    public p_special_actor_toc actor;

    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "special_actor_update"; } }
    public override string Name { get { return "toc_fight_special_actor_update"; } }
    public override int Id { get { return 262279; } }
    public override void Load(System.IO.BinaryReader br)
    {
        {
            // The layout is identical to the join reader. Any field added to p_special_actor_toc
            // has to be read here as well.
            p_special_actor_toc st=new p_special_actor_toc ();
            st.id = br.ReadInt32();
            st.hero_id = br.ReadInt32();
            st.owner = br.ReadInt32();
            st.state = br.ReadInt32();
            st.life = br.ReadInt32();
            {
                var len2=br.ReadUInt16();
                var ary2 = new float[len2];
                for (int i2 = 0; i2 < len2; ++i2)
                {
                    ary2[i2] = br.ReadSingle();
                }
                st.pos = ary2;
            }
            {
                var len2=br.ReadUInt16();
                var ary2 = new p_life_info[len2];
                for (int i2 = 0; i2 < len2; ++i2)
                {
                    p_life_info item2 = new p_life_info();
                    item2.life = br.ReadSingle();
                    item2.life_max = br.ReadSingle();
                    item2.recover_speed = br.ReadInt32();
                    item2.recover_max_speed = br.ReadInt32();
                    ary2[i2]=item2;
                }
                st.life_info = ary2;
            }
            st.custom_state = br.ReadInt32();
            this.actor=st;
        }
        this.sid = br.ReadUInt32();
    }
}

/// <summary>
/// Reads a 16-bit count of strings, then the toc_fight_base fields and sid.
/// </summary>
class toc_fight_disppart : toc_fight_base
{
    public string[] disp_part;

    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "disppart"; } }
    public override string Name { get { return "toc_fight_disppart"; } }
    public override int Id { get { return 262280; } }
    public override void Load(System.IO.BinaryReader br)
    {
        {
            // The strings are read back to back. Each call to LoadString consumes exactly one
            // string, so the loop must run the full count before from is read.
            var len=br.ReadUInt16();
            var ary = new string[len];
            for (int i = 0; i < len; ++i)
            {
                ary[i] = toc_base.LoadString(br);
            }
            this.disp_part = ary;
        }
        this.from = br.ReadInt32();
        this.msgId = br.ReadUInt32();
        this.sid = br.ReadUInt32();
    }
}

/// <summary>
/// The body holds nothing but sid.
/// </summary>
class tos_fight_reinhardt_barrier_switch : tos_base
{

    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "reinhardt_barrier_switch"; } }
    public override string Name { get { return "tos_fight_reinhardt_barrier_switch"; } }
    public override int Id { get { return 262281; } }
    public override void Save(System.IO.BinaryWriter bw)
    {
        bw.Write(this.sid);
    }
}

/// <summary>
/// The read side of the same Id carries id and state, which the write side does not send, followed
/// by the toc_fight_base fields.
/// </summary>
class toc_fight_reinhardt_barrier_switch : toc_fight_base
{
    public int id;
    public int state;

    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "reinhardt_barrier_switch"; } }
    public override string Name { get { return "toc_fight_reinhardt_barrier_switch"; } }
    public override int Id { get { return 262281; } }
    public override void Load(System.IO.BinaryReader br)
    {
        this.id = br.ReadInt32();
        this.state = br.ReadInt32();
        this.from = br.ReadInt32();
        this.msgId = br.ReadUInt32();
        this.sid = br.ReadUInt32();
    }
}

/// <summary>
/// One Int32 pair per entry, actor_id then camp, 8 bytes each.
/// </summary>
class p_actor_camp_toc
{
    public int actor_id;
    public int camp;
}

/// <summary>
/// Traced sizes: three entries take 2 + 3 × 8 = 26 bytes before sid.
/// </summary>
class toc_fight_actors_camp : toc_base
{
    public p_actor_camp_toc[] list;

    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "actors_camp"; } }
    public override string Name { get { return "toc_fight_actors_camp"; } }
    public override int Id { get { return 262282; } }
    public override void Load(System.IO.BinaryReader br)
    {
        {
            var len=br.ReadUInt16();
            var ary = new p_actor_camp_toc[len];
            for (int i = 0; i < len; ++i)
            {
                p_actor_camp_toc item = new p_actor_camp_toc();
                item.actor_id = br.ReadInt32();
                item.camp = br.ReadInt32();
                ary[i]=item;
            }
            this.list = ary;
        }
        this.sid = br.ReadUInt32();
    }
}

/// <summary>
/// Each entry pairs an actor_id with a counted float array.
/// </summary>
class p_actor_revive_toc
{
    public int actor_id;
    public float[] pos;
}

/// <summary>
/// A two-level count: the outer 16-bit count gives the number of entries, and each entry then
/// carries its own 16-bit float count.
/// </summary>
class toc_fight_actors_revive : toc_base
{
    public p_actor_revive_toc[] list;

    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "actors_revive"; } }
    public override string Name { get { return "toc_fight_actors_revive"; } }
    public override int Id { get { return 262283; } }
    public override void Load(System.IO.BinaryReader br)
    {
        {
            var len=br.ReadUInt16();
            var ary = new p_actor_revive_toc[len];
            for (int i = 0; i < len; ++i)
            {
                p_actor_revive_toc item = new p_actor_revive_toc();
                item.actor_id = br.ReadInt32();
                {
                    // The inner count is read per entry, so entries can carry different numbers of
                    // floats.
                    var len2=br.ReadUInt16();
                    var ary2 = new float[len2];
                    for (int i2 = 0; i2 < len2; ++i2)
                    {
                        ary2[i2] = br.ReadSingle();
                    }
                    item.pos = ary2;
                }
                ary[i]=item;
            }
            this.list = ary;
        }
        this.sid = br.ReadUInt32();
    }
}

/// <summary>
/// The body is one Int32 actor_id and sid.
/// </summary>
class toc_fight_special_actor_die : toc_base
{
    public int actor_id;

    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "special_actor_die"; } }
    public override string Name { get { return "toc_fight_special_actor_die"; } }
    public override int Id { get { return 262284; } }
    public override void Load(System.IO.BinaryReader br)
    {
        this.actor_id = br.ReadInt32();
        this.sid = br.ReadUInt32();
    }
}

/// <summary>
/// Writes a single string and sid. toc_fight_do_guide, which shares the Id, reads the same two
/// slots back.
/// </summary>
class tos_fight_do_guide : tos_base
{
    public string guide;

    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "do_guide"; } }
    public override string Name { get { return "tos_fight_do_guide"; } }
    public override int Id { get { return 262285; } }
    public override void Save(System.IO.BinaryWriter bw)
    {
        tos_base.SaveString(bw, this.guide);
        bw.Write(this.sid);
    }
}

class toc_fight_do_guide : toc_base
{
    public string guide;

    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "do_guide"; } }
    public override string Name { get { return "toc_fight_do_guide"; } }
    public override int Id { get { return 262285; } }
    public override void Load(System.IO.BinaryReader br)
    {
        this.guide = toc_base.LoadString(br);
        this.sid = br.ReadUInt32();
    }
}

/// <summary>
/// Two Int32 values, actor then energy, followed by sid.
/// </summary>
class toc_fight_actor_energy : toc_base
{
    public int actor;
    public int energy;

    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "actor_energy"; } }
    public override string Name { get { return "toc_fight_actor_energy"; } }
    public override int Id { get { return 262286; } }
    public override void Load(System.IO.BinaryReader br)
    {
        this.actor = br.ReadInt32();
        this.energy = br.ReadInt32();
        this.sid = br.ReadUInt32();
    }
}

/// <summary>
/// Three Int32 values in the order weapon_id, from_bullet_id, to_bullet_id, followed by sid.
/// </summary>
class tos_fight_change_bullet : tos_base
{
    public int weapon_id;
    public int from_bullet_id;
    public int to_bullet_id;

    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "change_bullet"; } }
    public override string Name { get { return "tos_fight_change_bullet"; } }
    public override int Id { get { return 262287; } }
    public override void Save(System.IO.BinaryWriter bw)
    {
        bw.Write(this.weapon_id);
        bw.Write(this.from_bullet_id);
        bw.Write(this.to_bullet_id);
        bw.Write(this.sid);
    }
}

/// <summary>
/// The body is one Int32 delay_time and sid.
/// </summary>
class toc_fight_scene_close : toc_base
{
    public int delay_time;

    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "scene_close"; } }
    public override string Name { get { return "toc_fight_scene_close"; } }
    public override int Id { get { return 262288; } }
    public override void Load(System.IO.BinaryReader br)
    {
        this.delay_time = br.ReadInt32();
        this.sid = br.ReadUInt32();
    }
}

/// <summary>
/// Load reads actor and camp as plain Int32 values in that order. The attributes on the fields play
/// no part in this method.
/// </summary>
class toc_fight_follow_info : toc_base
{
    [global::졶.NORVINOSerialize(0, false)]
    public int actor;
    [global::졶.NORVINOSerialize(0, false)]
    public int camp;

    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "follow_info"; } }
    public override string Name { get { return "toc_fight_follow_info"; } }
    public override int Id { get { return 262289; } }
    public override void Load(System.IO.BinaryReader br)
    {
        this.actor = br.ReadInt32();
        this.camp = br.ReadInt32();
        this.sid = br.ReadUInt32();
    }
}

/// <summary>
/// A motion record: id and type as Int32, start_time and end_time as floats, then a counted Int32
/// array.
/// </summary>
class p_motion_info
{
    public int id;
    public int type;
    public float start_time;
    public float end_time;
    public int[] motion_params;
}

/// <summary>
/// Writes one p_motion_info record with no count prefix, then sid.
/// </summary>
class tos_fight_add_motion : tos_base
{
    public p_motion_info motion;

    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "add_motion"; } }
    public override string Name { get { return "tos_fight_add_motion"; } }
    public override int Id { get { return 262290; } }
    public override void Save(System.IO.BinaryWriter bw)
    {
        {
            var ary1 = this.motion;
            // motion must be non-null before any of its fields are written.
            tos_base.Assert(ary1 != null, "null value: this.motion");
            bw.Write(ary1.id);
            bw.Write(ary1.type);
            bw.Write(ary1.start_time);
            bw.Write(ary1.end_time);
            {
                var ary2 = ary1.motion_params;
                tos_base.Assert(ary2 != null, "null value: ary1.motion_params");
                // motion_params must be non-null and hold at most 32767 entries, because its
                // length is written as a ushort count.
                tos_base.Assert(ary2.Length <= 32767, "ary1.motion_params length out of range:", ary2.Length);
                bw.Write((ushort)ary2.Length);
                // Traced sizes: with three params, the record takes 4 + 4 + 4 + 4 + 2 + 3 × 4 = 30
                // bytes before sid.
                for (int i2 = 0; i2 < ary2.Length; ++i2)
                {
                    bw.Write(ary2[i2]);
                }
            }
        }
        bw.Write(this.sid);
    }
}

/// <summary>
/// Mirrors tos_fight_add_motion field for field, then reads the toc_fight_base fields before sid.
/// </summary>
class toc_fight_add_motion : toc_fight_base
{
    public p_motion_info motion;

    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "add_motion"; } }
    public override string Name { get { return "toc_fight_add_motion"; } }
    public override int Id { get { return 262290; } }
    public override void Load(System.IO.BinaryReader br)
    {
        {
            p_motion_info st=new p_motion_info ();
            st.id = br.ReadInt32();
            st.type = br.ReadInt32();
            st.start_time = br.ReadSingle();
            st.end_time = br.ReadSingle();
            {
                // The params count is read here, and zero yields an empty int array rather than
                // null.
                var len2=br.ReadUInt16();
                var ary2 = new int[len2];
                for (int i2 = 0; i2 < len2; ++i2)
                {
                    ary2[i2] = br.ReadInt32();
                }
                st.motion_params = ary2;
            }
            this.motion=st;
        }
        this.from = br.ReadInt32();
        this.msgId = br.ReadUInt32();
        this.sid = br.ReadUInt32();
    }
}

/// <summary>
/// The body is one Int32 id and sid.
/// </summary>
class tos_fight_del_motion : tos_base
{
    public int id;

    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "del_motion"; } }
    public override string Name { get { return "tos_fight_del_motion"; } }
    public override int Id { get { return 262291; } }
    public override void Save(System.IO.BinaryWriter bw)
    {
        bw.Write(this.id);
        bw.Write(this.sid);
    }
}

/// <summary>
/// Reads the id sent by tos_fight_del_motion, then the toc_fight_base fields.
/// </summary>
class toc_fight_del_motion : toc_fight_base
{
    public int id;

    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "del_motion"; } }
    public override string Name { get { return "toc_fight_del_motion"; } }
    public override int Id { get { return 262291; } }
    public override void Load(System.IO.BinaryReader br)
    {
        this.id = br.ReadInt32();
        this.from = br.ReadInt32();
        this.msgId = br.ReadUInt32();
        this.sid = br.ReadUInt32();
    }
}

/// <summary>
/// The body is one Int32 actor and sid.
/// </summary>
class toc_fight_clear_motion : toc_base
{
    public int actor;

    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "clear_motion"; } }
    public override string Name { get { return "toc_fight_clear_motion"; } }
    public override int Id { get { return 262292; } }
    public override void Load(System.IO.BinaryReader br)
    {
        this.actor = br.ReadInt32();
        this.sid = br.ReadUInt32();
    }
}

/// <summary>
/// Reads an Int32 actor_id, a string reason, then sid.
/// </summary>
class toc_fight_play_of_the_game_info : toc_base
{
    public int actor_id;
    public string reason;

    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "play_of_the_game_info"; } }
    public override string Name { get { return "toc_fight_play_of_the_game_info"; } }
    public override int Id { get { return 262293; } }
    public override void Load(System.IO.BinaryReader br)
    {
        this.actor_id = br.ReadInt32();
        this.reason = toc_base.LoadString(br);
        this.sid = br.ReadUInt32();
    }
}

/// <summary>
/// The body holds nothing but sid.
/// </summary>
class toc_fight_start_video : toc_base
{

    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "start_video"; } }
    public override string Name { get { return "toc_fight_start_video"; } }
    public override int Id { get { return 262294; } }
    public override void Load(System.IO.BinaryReader br)
    {
        this.sid = br.ReadUInt32();
    }
}

/// <summary>
/// The body holds nothing but sid, like toc_fight_start_video.
/// </summary>
class toc_fight_stop_video : toc_base
{

    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "stop_video"; } }
    public override string Name { get { return "toc_fight_stop_video"; } }
    public override int Id { get { return 262295; } }
    public override void Load(System.IO.BinaryReader br)
    {
        this.sid = br.ReadUInt32();
    }
}

/// <summary>
/// The body is one Int32 video_type and sid.
/// </summary>
class toc_fight_prepare_video : toc_base
{
    public int video_type;

    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "prepare_video"; } }
    public override string Name { get { return "toc_fight_prepare_video"; } }
    public override int Id { get { return 262296; } }
    public override void Load(System.IO.BinaryReader br)
    {
        this.video_type = br.ReadInt32();
        this.sid = br.ReadUInt32();
    }
}

/// <summary>
/// The body holds nothing but sid.
/// </summary>
class tos_fight_skip_video : tos_base
{

    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "skip_video"; } }
    public override string Name { get { return "tos_fight_skip_video"; } }
    public override int Id { get { return 262297; } }
    public override void Save(System.IO.BinaryWriter bw)
    {
        bw.Write(this.sid);
    }
}
