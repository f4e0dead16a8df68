/*
 * Converts "fight" messages between C# objects and a binary stream. The toc_ classes fill their
 * fields in Load from a BinaryReader, the tos_ classes write theirs in Save to a BinaryWriter, and
 * the plain p_ classes are the records they hold. Each method walks its fields in one fixed order.
 * Arrays go on the wire as a ushort count followed by the elements, and Vector3 values as three
 * bare floats, and every message ends with sid as a trailing uint32. Nothing on the wire names a
 * field, so both ends must agree exactly on order and types. Records such as p_fight_role,
 * p_camp_info and p_life_info are read inline in more than one Load, so a layout change must be
 * repeated at each copy.
 */
using System.IO;
using UnityEngine;

/// <summary>
/// Reads one drop item into drop. toc_fight_drop_list repeats this same per-item layout for each
/// entry of its list, so the two readers must change together.
/// </summary>
class toc_fight_add_drop_item : toc_base
{
    /// <summary>
    /// Stays at its previous value until Load has read every item field, because Load builds a
    /// fresh object in a local and assigns it only at the end.
    /// </summary>
    public tos_opts.drop_item drop;

    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "add_drop_item"; } }
    public override string Name { get { return "toc_fight_add_drop_item"; } }
    public override int Id { get { return 262158; } }
    /// <summary>
    /// Reads, in order: item id (int32), a ushort count with that many float32 positions, time as a
    /// float64, item_id (int32), then sid. With three position floats the item takes 4 + 2 + 12 + 8
    /// + 4 = 30 bytes, and 34 with sid.
    /// </summary>
    public override void Load(BinaryReader br)
    {
        var ary1 = new tos_opts.drop_item();
        ary1.id = br.ReadInt32();
        // A count of zero yields an empty, non-null pos array, and the ushort limits the array to
        // 65535 entries.
        var ary2_len = br.ReadUInt16();
        var ary2 = new float[ary2_len];
        for (int idx2 = 0; idx2 < ary2_len; ++idx2)
        {
            var vvv = br.ReadSingle();
            ary2[idx2] = vvv;
        }
        ary1.pos = ary2;
        // time is the only eight-byte value in this layout. Reading it with ReadSingle would shift
        // item_id and sid by four bytes.
        ary1.time = br.ReadDouble();
        ary1.item_id = br.ReadInt32();
        drop = ary1;
        // sid follows the payload. Reading it any earlier would misplace every field after it.
        sid = br.ReadUInt32();
    }
}
/// <summary>
/// Reads a counted list of drop items, each in the same layout toc_fight_add_drop_item reads for
/// its single item.
/// </summary>
class toc_fight_drop_list : toc_base
{
    public tos_opts.drop_item[] drop_list;

    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "drop_list"; } }
    public override string Name { get { return "toc_fight_drop_list"; } }
    public override int Id { get { return 262159; } }
    public override void Load(BinaryReader br)
    {
        // The list count is read once, and the items then follow back to back with no separators.
        // A count of zero reads nothing more before sid.
        var ary1_len = br.ReadUInt16();
        var ary1 = new tos_opts.drop_item[ary1_len];
        for (int idx1 = 0; idx1 < ary1_len; ++idx1)
        {
            var ary2 = new tos_opts.drop_item();
            ary2.id = br.ReadInt32();
            // Each item carries its own position count, so items can differ in size. For example,
            // items with 3 and 2 floats take 30 and 26 bytes.
            var ary3_len = br.ReadUInt16();
            var ary3 = new float[ary3_len];
            for (int idx3 = 0; idx3 < ary3_len; ++idx3)
            {
                var vvv = br.ReadSingle();
                ary3[idx3] = vvv;
            }
            ary2.pos = ary3;
            ary2.time = br.ReadDouble();
            ary2.item_id = br.ReadInt32();
            ary1[idx1] = ary2;
        }
        drop_list = ary1;
        sid = br.ReadUInt32();
    }
}
/// <summary>
/// One entry of tos_fight_fireg.hitList. Save writes id, pos as x, y, z, then bodyPart and
/// timeStamp, which is 24 bytes per entry.
/// </summary>
class p_hitg_info_toc
{
    public int id;
    public Vector3 pos;
    [global::졶.NORVINOSerialize(0, false)]
    public int bodyPart;
    public float timeStamp;
}
/// <summary>
/// Outgoing message that only has a Save. It writes a hit list followed by the shot's origin data.
/// </summary>
class tos_fight_fireg : tos_base
{
    public p_hitg_info_toc[] hitList;
    public Vector3 fromPos;
    public int index;
    public int bullet_id;
    public Vector3 firePos;
    public bool is_instance;
    public float time;

    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "fireg"; } }
    public override string Name { get { return "tos_fight_fireg"; } }
    public override int Id { get { return 262167; } }
    /// <summary>
    /// Writes hitList, fromPos, index, bullet_id, firePos, is_instance, time and sid in that order.
    /// With one hit the stream is 2 + 24 + 12 + 4 + 4 + 12 + 1 + 4 + 4 = 67 bytes, because a bool
    /// takes one byte and each Vector3 takes three floats.
    /// </summary>
    public override void Save(BinaryWriter bw)
    {
        // hitList is checked with Assert for null and for a length of at most Int16.MaxValue
        // (32767) before the count is cast to ushort. The ushort itself could carry up to 65535,
        // so the Assert sets the tighter limit.
        var ary1 = this.hitList; Assert(ary1 != null, "null value: this.hitList", null); Assert(ary1.Length <= System.Int16.MaxValue, "this.hitList length out of range:", ary1.Length); bw.Write((ushort)ary1.Length);
        for (int idx1 = 0; idx1 < ary1.Length; ++idx1)
        {
            // Each entry is checked with Assert before its fields are read, since a null element
            // would have nothing to write.
            var struct2 = ary1[idx1]; Assert(struct2 != null, "null value: ary1[idx2]", null);
            bw.Write(struct2.id);
            // The Vector3 is copied to a local and written as x, y, z with no count prefix. This
            // differs from the float[] positions elsewhere, so the reader must take exactly three
            // floats here.
            var struct2_pos = struct2.pos;
            bw.Write(struct2_pos.x);
            bw.Write(struct2_pos.y);
            bw.Write(struct2_pos.z);
            bw.Write(struct2.bodyPart);
            bw.Write(struct2.timeStamp);
        }
        var this_fromPos = this.fromPos;
        bw.Write(this_fromPos.x);
        bw.Write(this_fromPos.y);
        bw.Write(this_fromPos.z);
        bw.Write(this.index);
        bw.Write(this.bullet_id);
        var this_firePos = this.firePos;
        bw.Write(this_firePos.x);
        bw.Write(this_firePos.y);
        bw.Write(this_firePos.z);
        // BinaryWriter.Write(bool) emits a single byte, which is why this field adds only one byte
        // to the frame.
        bw.Write(this.is_instance);
        bw.Write(this.time);
        // sid goes last, matching where every Load in this file reads it.
        bw.Write(sid);
    }
}
/// <summary>
/// Outgoing jump message. toc_fight_jump shares its Key and Id but reads more fields, so an Id
/// alone does not fix the layout without the direction.
/// </summary>
class tos_fight_jump : tos_base
{
    public float[] pos;
    public int type;

    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "jump"; } }
    public override string Name { get { return "tos_fight_jump"; } }
    public override int Id { get { return 262170; } }
    /// <summary>
    /// Writes a ushort count, the pos floats, type and sid. A three-float pos gives 2 + 12 + 4 + 4
    /// = 22 bytes.
    /// </summary>
    public override void Save(BinaryWriter bw)
    {
        // pos must be non-null and at most 32767 long under the Assert checks. An empty array
        // writes only a zero count.
        var ary1 = this.pos; Assert(ary1 != null, "null value: this.pos", null); Assert(ary1.Length <= System.Int16.MaxValue, "this.pos length out of range:", ary1.Length); bw.Write((ushort)ary1.Length);
        for (int idx1 = 0; idx1 < ary1.Length; ++idx1)
        {
            bw.Write(ary1[idx1]);
        }
        bw.Write(this.type);
        bw.Write(sid);
    }
}
/// <summary>
/// Incoming jump message. It derives from toc_fight_base rather than toc_base, and its Load also
/// fills that base type's from and msgId fields.
/// </summary>
class toc_fight_jump : toc_fight_base
{
    public float[] pos;
    public int type;

    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "jump"; } }
    public override string Name { get { return "toc_fight_jump"; } }
    public override int Id { get { return 262170; } }
    /// <summary>
    /// Reads pos and type in the layout tos_fight_jump writes, then from (int32) and msgId (uint32)
    /// before sid. For the same pos, the incoming frame is eight bytes longer than the outgoing
    /// one.
    /// </summary>
    public override void Load(BinaryReader br)
    {
        var ary1_len = br.ReadUInt16();
        var ary1 = new float[ary1_len];
        for (int idx1 = 0; idx1 < ary1_len; ++idx1)
        {
            var vvv = br.ReadSingle();
            ary1[idx1] = vvv;
        }
        pos = ary1;
        var type = br.ReadInt32();
        this.type = type;
        // from and msgId lie between type and sid on the wire, so they must be read here and not
        // after sid.
        var from = br.ReadInt32();
        this.from = from;
        var msgId = br.ReadUInt32();
        this.msgId = msgId;
        sid = br.ReadUInt32();
    }
}
/// <summary>
/// Spectator record, read in toc_fight_game_info as player_id (int64), name, icon, level, vip_level
/// and head_frame_id.
/// </summary>
class p_fight_spectator
{
    public long player_id;
    public string name;
    public int icon;
    public int level;
    [global::졶.NORVINOSerialize(0, false)]
    public int vip_level;
    [global::졶.NORVINOSerialize(0, false)]
    public int head_frame_id;
}
/// <summary>
/// Full fight snapshot. Load reads now, the role list, the spectators, the fight state, the camps,
/// round_time, two hero id lists and the special actors, in that order.
/// </summary>
class toc_fight_game_info : toc_base
{
    public int now;
    public p_fight_role[] list;
    public p_fight_spectator[] spectator_list;
    public p_fight_state state;
    public p_camp_info[] camps;
    public float round_time;
    public int[] free_heros;
    public int[] free_heros_newer;
    public p_special_actor_toc[] special_list;

    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "game_info"; } }
    public override string Name { get { return "toc_fight_game_info"; } }
    public override int Id { get { return 262174; } }
    /// <summary>
    /// Each section is assigned to its field as soon as it is read. If the stream ends early,
    /// BinaryReader throws, earlier fields keep their new values and later ones keep their previous
    /// values.
    /// </summary>
    public override void Load(BinaryReader br)
    {
        var now = br.ReadInt32();
        this.now = now;
        // Each role is a p_fight_role read inline. toc_fight_join.Load reads the identical layout,
        // so these two blocks must stay in step field by field.
        var list_len = br.ReadUInt16();
        var list = new p_fight_role[list_len];
        for (int idx1 = 0; idx1 < list_len; ++idx1)
        {
            var struct2 = new p_fight_role();
            var struct2_id = br.ReadInt32();
            struct2.id = struct2_id;
            var struct2_pid = br.ReadInt64();
            struct2.pid = struct2_pid;
            var struct2_hero_id = br.ReadInt32();
            struct2.hero_id = struct2_hero_id;
            var struct2_select_hero_id = br.ReadInt32();
            struct2.select_hero_id = struct2_select_hero_id;
            var struct2_life = br.ReadInt32();
            struct2.life = struct2_life;
            var struct2_last_armor = br.ReadInt32();
            struct2.last_armor = struct2_last_armor;
            var struct2_last_damage_time = br.ReadInt32();
            struct2.last_damage_time = struct2_last_damage_time;
            var struct2_last_act_time = br.ReadInt32();
            struct2.last_act_time = struct2_last_act_time;
            var struct2_cur_weapon = br.ReadInt32();
            struct2.cur_weapon = struct2_cur_weapon;
            var struct2_god_end = br.ReadInt32();
            struct2.god_end = struct2_god_end;
            var struct2_state = br.ReadInt32();
            struct2.state = struct2_state;
            var struct2_camp = br.ReadInt32();
            struct2.camp = struct2_camp;
            // Strings here and throughout the file go through LoadString, so their encoding and
            // length rule are decided in that one helper.
            var struct2_name = LoadString(br);
            struct2.name = struct2_name;
            // The role position is a counted float array, not a bare Vector3 as in
            // tos_fight_fireg, so its length can vary per role.
            var struct2_pos_len = br.ReadUInt16();
            var struct2_pos = new float[struct2_pos_len];
            for (int idx6 = 0; idx6 < struct2_pos_len; ++idx6)
            {
                var vvv = br.ReadSingle();
                struct2_pos[idx6] = vvv;
            }
            struct2.pos = struct2_pos;
            // Buffs are nested two deep. Each buff reads buff_id, then its own ushort count of
            // from_ids and those ints, then start_time and end_time as int32.
            var struct2_buff_list_len = br.ReadUInt16();
            var struct2_buff_list = new p_actor_buff_toc[struct2_buff_list_len];
            for (int idx9 = 0; idx9 < struct2_buff_list_len; ++idx9)
            {
                var struct10 = new p_actor_buff_toc();
                var struct10_buff_id = br.ReadInt32();
                struct10.buff_id = struct10_buff_id;
                var struct10_from_ids_len = br.ReadUInt16();
                var struct10_from_ids = new int[struct10_from_ids_len];
                for (int idx13 = 0; idx13 < struct10_from_ids_len; ++idx13)
                {
                    var struct14 = br.ReadInt32();
                    struct10_from_ids[idx13] = struct14;
                }
                struct10.from_ids = struct10_from_ids;
                var struct10_start_time = br.ReadInt32();
                struct10.start_time = struct10_start_time;
                var struct10_end_time = br.ReadInt32();
                struct10.end_time = struct10_end_time;
                struct2_buff_list[idx9] = struct10;
            }
            struct2.buff_list = struct2_buff_list;
            // Each life_info entry is 16 bytes: life and life_max as float32, then the two recover
            // speeds as int32. Special actors below read the same layout.
            var struct2_life_info_len = br.ReadUInt16();
            var struct2_life_info = new p_life_info[struct2_life_info_len];
            for (int idx15 = 0; idx15 < struct2_life_info_len; ++idx15)
            {
                var struct16 = new p_life_info();
                var struct16_life = br.ReadSingle();
                struct16.life = struct16_life;
                var struct16_life_max = br.ReadSingle();
                struct16.life_max = struct16_life_max;
                var struct16_recover_speed = br.ReadInt32();
                struct16.recover_speed = struct16_recover_speed;
                var struct16_recover_max_speed = br.ReadInt32();
                struct16.recover_max_speed = struct16_recover_max_speed;
                struct2_life_info[idx15] = struct16;
            }
            struct2.life_info = struct2_life_info;
            // disp_part is a counted list of strings, each read through LoadString, so its byte
            // length depends on the strings' content.
            var struct2_disp_part_len = br.ReadUInt16();
            var struct2_disp_part = new string[struct2_disp_part_len];
            for (int idx19 = 0; idx19 < struct2_disp_part_len; ++idx19)
            {
                var struct20 = LoadString(br);
                struct2_disp_part[idx19] = struct20;
            }
            struct2.disp_part = struct2_disp_part;
            // Each motion reads id and type as int32, start_time and end_time as float32, then a
            // counted list of int32 motion_params. Buffs store their times as int32 instead.
            var struct2_motions_len = br.ReadUInt16();
            var struct2_motions = new p_motion_info[struct2_motions_len];
            for (int idx21 = 0; idx21 < struct2_motions_len; ++idx21)
            {
                var struct22 = new p_motion_info();
                var struct22_id = br.ReadInt32();
                struct22.id = struct22_id;
                var struct22_type = br.ReadInt32();
                struct22.type = struct22_type;
                var struct22_start_time = br.ReadSingle();
                struct22.start_time = struct22_start_time;
                var struct22_end_time = br.ReadSingle();
                struct22.end_time = struct22_end_time;
                var struct22_motion_params_len = br.ReadUInt16();
                var struct22_motion_params = new int[struct22_motion_params_len];
                for (int idx25 = 0; idx25 < struct22_motion_params_len; ++idx25)
                {
                    var struct26 = br.ReadInt32();
                    struct22_motion_params[idx25] = struct26;
                }
                struct22.motion_params = struct22_motion_params;
                struct2_motions[idx21] = struct22;
            }
            struct2.motions = struct2_motions;
            var struct2_icon = br.ReadInt32();
            struct2.icon = struct2_icon;
            var struct2_level = br.ReadInt32();
            struct2.level = struct2_level;
            var struct2_praised = br.ReadInt32();
            struct2.praised = struct2_praised;
            var struct2_team_id = br.ReadInt32();
            struct2.team_id = struct2_team_id;
            // corps_id is an int64 among int32 fields. Reading it as int32 would shift every later
            // role field by four bytes.
            var struct2_corps_id = br.ReadInt64();
            struct2.corps_id = struct2_corps_id;
            var struct2_honor = br.ReadInt32();
            struct2.honor = struct2_honor;
            var struct2_add_life_speed = br.ReadInt32();
            struct2.add_life_speed = struct2_add_life_speed;
            // Each hero_degrees entry is an int32 degree followed by a hero_name string.
            var struct2_hero_degrees_len = br.ReadUInt16();
            var struct2_hero_degrees = new degree_list[struct2_hero_degrees_len];
            for (int idx33 = 0; idx33 < struct2_hero_degrees_len; ++idx33)
            {
                var struct34 = new degree_list();
                var struct34_degree = br.ReadInt32();
                struct34.degree = struct34_degree;
                var struct34_hero_name = LoadString(br);
                struct34.hero_name = struct34_hero_name;
                struct2_hero_degrees[idx33] = struct34;
            }
            struct2.hero_degrees = struct2_hero_degrees;
            var struct2_vip_level = br.ReadInt32();
            struct2.vip_level = struct2_vip_level;
            var struct2_head_frame_id = br.ReadInt32();
            struct2.head_frame_id = struct2_head_frame_id;
            var struct2_herobroad_cast_id = br.ReadInt32();
            struct2.herobroad_cast_id = struct2_herobroad_cast_id;
            // Each skill cooldown is a fixed eight bytes: an int32 id and an int32 cd_time.
            var struct2_skill_cd_list_len = br.ReadUInt16();
            var struct2_skill_cd_list = new p_fight_skill_cd[struct2_skill_cd_list_len];
            for (int idx37 = 0; idx37 < struct2_skill_cd_list_len; ++idx37)
            {
                var struct38 = new p_fight_skill_cd();
                var struct38_id = br.ReadInt32();
                struct38.id = struct38_id;
                var struct38_cd_time = br.ReadInt32();
                struct38.cd_time = struct38_cd_time;
                struct2_skill_cd_list[idx37] = struct38;
            }
            struct2.skill_cd_list = struct2_skill_cd_list;
            // power and contribute are the last two role fields, both float32. The next role
            // follows directly, or the spectator count after the last role.
            var struct2_power = br.ReadSingle();
            struct2.power = struct2_power;
            var struct2_contribute = br.ReadSingle();
            struct2.contribute = struct2_contribute;
            list[idx1] = struct2;
        }
        this.list = list;
        // Spectators come right after the roles and have no nested lists. Each one is 28 bytes
        // plus its name string.
        var spectator_list_len = br.ReadUInt16();
        var spectator_list = new p_fight_spectator[spectator_list_len];
        for (int idx41 = 0; idx41 < spectator_list_len; ++idx41)
        {
            var struct42 = new p_fight_spectator();
            var struct42_player_id = br.ReadInt64();
            struct42.player_id = struct42_player_id;
            var struct42_name = LoadString(br);
            struct42.name = struct42_name;
            var struct42_icon = br.ReadInt32();
            struct42.icon = struct42_icon;
            var struct42_level = br.ReadInt32();
            struct42.level = struct42_level;
            var struct42_vip_level = br.ReadInt32();
            struct42.vip_level = struct42_vip_level;
            var struct42_head_frame_id = br.ReadInt32();
            struct42.head_frame_id = struct42_head_frame_id;
            spectator_list[idx41] = struct42;
        }
        this.spectator_list = spectator_list;
        // The fight state is one embedded record with no count prefix: six int32 values then two
        // float32 values, 32 bytes in all. A new p_fight_state is created on every Load, even when
        // every value read is zero.
        var state = new p_fight_state();
        var state_state = br.ReadInt32();
        state.state = state_state;
        var state_round = br.ReadInt32();
        state.round = state_round;
        var state_last_win = br.ReadInt32();
        state.last_win = state_last_win;
        var state_final_win = br.ReadInt32();
        state.final_win = state_final_win;
        var state_attack_camp = br.ReadInt32();
        state.attack_camp = state_attack_camp;
        var state_max_target_id = br.ReadInt32();
        state.max_target_id = state_max_target_id;
        var state_max_occupy_rate = br.ReadSingle();
        state.max_occupy_rate = state_max_occupy_rate;
        var state_state_time = br.ReadSingle();
        state.state_time = state_state_time;
        this.state = state;
        // Camps use the same 37-byte layout as toc_fight_game_score: seven int32 values, a
        // one-byte bool and two float32 values, interleaved in the order below.
        var camps_len = br.ReadUInt16();
        var camps = new p_camp_info[camps_len];
        for (int idx50 = 0; idx50 < camps_len; ++idx50)
        {
            var struct51 = new p_camp_info();
            var struct51_camp = br.ReadInt32();
            struct51.camp = struct51_camp;
            var struct51_win = br.ReadInt32();
            struct51.win = struct51_win;
            var struct51_kill = br.ReadInt32();
            struct51.kill = struct51_kill;
            var struct51_round_begin_kill = br.ReadInt32();
            struct51.round_begin_kill = struct51_round_begin_kill;
            var struct51_can_leave_time = br.ReadInt32();
            struct51.can_leave_time = struct51_can_leave_time;
            // ReadBoolean consumes one byte, so can_leave sits between int32 values without
            // padding.
            var struct51_can_leave = br.ReadBoolean();
            struct51.can_leave = struct51_can_leave;
            var struct51_score = br.ReadInt32();
            struct51.score = struct51_score;
            var struct51_remain_time = br.ReadSingle();
            struct51.remain_time = struct51_remain_time;
            var struct51_max_target_id = br.ReadInt32();
            struct51.max_target_id = struct51_max_target_id;
            var struct51_max_occupy_rate = br.ReadSingle();
            struct51.max_occupy_rate = struct51_max_occupy_rate;
            camps[idx50] = struct51;
        }
        this.camps = camps;
        // round_time is a single float32 with no prefix, read between the camp list and the hero
        // lists.
        var round_time = br.ReadSingle();
        this.round_time = round_time;
        // free_heros and free_heros_newer are separate lists, each with its own ushort count.
        // Either may be empty without affecting the other.
        var free_heros_len = br.ReadUInt16();
        var free_heros = new int[free_heros_len];
        for (int idx54 = 0; idx54 < free_heros_len; ++idx54)
        {
            var struct55 = br.ReadInt32();
            free_heros[idx54] = struct55;
        }
        this.free_heros = free_heros;
        var free_heros_newer_len = br.ReadUInt16();
        var free_heros_newer = new int[free_heros_newer_len];
        for (int idx56 = 0; idx56 < free_heros_newer_len; ++idx56)
        {
            var struct57 = br.ReadInt32();
            free_heros_newer[idx56] = struct57;
        }
        this.free_heros_newer = free_heros_newer;
        // Each special actor reads id, hero_id, owner, state and life as int32, then a counted
        // pos, a counted life_info in the 16-byte layout, and custom_state.
        var special_list_len = br.ReadUInt16();
        var special_list = new p_special_actor_toc[special_list_len];
        for (int idx58 = 0; idx58 < special_list_len; ++idx58)
        {
            var struct59 = new p_special_actor_toc();
            var struct59_id = br.ReadInt32();
            struct59.id = struct59_id;
            var struct59_hero_id = br.ReadInt32();
            struct59.hero_id = struct59_hero_id;
            var struct59_owner = br.ReadInt32();
            struct59.owner = struct59_owner;
            var struct59_state = br.ReadInt32();
            struct59.state = struct59_state;
            var struct59_life = br.ReadInt32();
            struct59.life = struct59_life;
            var struct59_pos_len = br.ReadUInt16();
            var struct59_pos = new float[struct59_pos_len];
            for (int idx62 = 0; idx62 < struct59_pos_len; ++idx62)
            {
                var vvv = br.ReadSingle();
                struct59_pos[idx62] = vvv;
            }
            struct59.pos = struct59_pos;
            var struct59_life_info_len = br.ReadUInt16();
            var struct59_life_info = new p_life_info[struct59_life_info_len];
            for (int idx65 = 0; idx65 < struct59_life_info_len; ++idx65)
            {
                var struct66 = new p_life_info();
                var struct66_life = br.ReadSingle();
                struct66.life = struct66_life;
                var struct66_life_max = br.ReadSingle();
                struct66.life_max = struct66_life_max;
                var struct66_recover_speed = br.ReadInt32();
                struct66.recover_speed = struct66_recover_speed;
                var struct66_recover_max_speed = br.ReadInt32();
                struct66.recover_max_speed = struct66_recover_max_speed;
                struct59_life_info[idx65] = struct66;
            }
            struct59.life_info = struct59_life_info;
            var struct59_custom_state = br.ReadInt32();
            struct59.custom_state = struct59_custom_state;
            special_list[idx58] = struct59;
        }
        this.special_list = special_list;
        // sid ends the snapshot, as in every other message in this file.
        sid = br.ReadUInt32();
    }
}
/// <summary>
/// Camp record filled by both toc_fight_game_info and toc_fight_game_score. The field order here
/// matches the order those Load methods read.
/// </summary>
public class p_camp_info
{
    public int camp;
    public int win;
    public int kill;
    public int round_begin_kill;
    public int can_leave_time;
    public bool can_leave;
    public int score;
    public float remain_time;
    public int max_target_id;
    public float max_occupy_rate;
}
/// <summary>
/// Carries only the camp list, in the camp layout also read by toc_fight_game_info. With two camps
/// the payload is 2 + 2 × 37 = 76 bytes, plus four for sid.
/// </summary>
class toc_fight_game_score : toc_base
{
    public p_camp_info[] camps;

    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "game_score"; } }
    public override string Name { get { return "toc_fight_game_score"; } }
    public override int Id { get { return 262175; } }
    public override void Load(BinaryReader br)
    {
        var camps_len = br.ReadUInt16();
        var camps = new p_camp_info[camps_len];
        for (int idx1 = 0; idx1 < camps_len; ++idx1)
        {
            var struct2 = new p_camp_info();
            var struct2_camp = br.ReadInt32();
            struct2.camp = struct2_camp;
            var struct2_win = br.ReadInt32();
            struct2.win = struct2_win;
            var struct2_kill = br.ReadInt32();
            struct2.kill = struct2_kill;
            var struct2_round_begin_kill = br.ReadInt32();
            struct2.round_begin_kill = struct2_round_begin_kill;
            var struct2_can_leave_time = br.ReadInt32();
            struct2.can_leave_time = struct2_can_leave_time;
            var struct2_can_leave = br.ReadBoolean();
            struct2.can_leave = struct2_can_leave;
            var struct2_score = br.ReadInt32();
            struct2.score = struct2_score;
            var struct2_remain_time = br.ReadSingle();
            struct2.remain_time = struct2_remain_time;
            var struct2_max_target_id = br.ReadInt32();
            struct2.max_target_id = struct2_max_target_id;
            var struct2_max_occupy_rate = br.ReadSingle();
            struct2.max_occupy_rate = struct2_max_occupy_rate;
            camps[idx1] = struct2;
        }
        this.camps = camps;
        sid = br.ReadUInt32();
    }
}
/// <summary>
/// Reads one p_fight_role in the same layout as each entry of toc_fight_game_info.list, then an
/// effect_id string and sid.
/// </summary>
class toc_fight_join : toc_base
{
    public p_fight_role role;
    public string effect_id;

    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "join"; } }
    public override string Name { get { return "toc_fight_join"; } }
    public override int Id { get { return 262176; } }
    public override void Load(BinaryReader br)
    {
        // The role is built in a local and stored in this.role only after all its fields are read,
        // so a failure partway through leaves role at its previous value.
        var role = new p_fight_role();
        var role_id = br.ReadInt32();
        role.id = role_id;
        var role_pid = br.ReadInt64();
        role.pid = role_pid;
        var role_hero_id = br.ReadInt32();
        role.hero_id = role_hero_id;
        var role_select_hero_id = br.ReadInt32();
        role.select_hero_id = role_select_hero_id;
        var role_life = br.ReadInt32();
        role.life = role_life;
        var role_last_armor = br.ReadInt32();
        role.last_armor = role_last_armor;
        var role_last_damage_time = br.ReadInt32();
        role.last_damage_time = role_last_damage_time;
        var role_last_act_time = br.ReadInt32();
        role.last_act_time = role_last_act_time;
        var role_cur_weapon = br.ReadInt32();
        role.cur_weapon = role_cur_weapon;
        var role_god_end = br.ReadInt32();
        role.god_end = role_god_end;
        var role_state = br.ReadInt32();
        role.state = role_state;
        var role_camp = br.ReadInt32();
        role.camp = role_camp;
        var role_name = LoadString(br);
        role.name = role_name;
        var role_pos_len = br.ReadUInt16();
        var role_pos = new float[role_pos_len];
        for (int idx15 = 0; idx15 < role_pos_len; ++idx15)
        {
            var vvv = br.ReadSingle();
            role_pos[idx15] = vvv;
        }
        role.pos = role_pos;
        var role_buff_list_len = br.ReadUInt16();
        var role_buff_list = new p_actor_buff_toc[role_buff_list_len];
        for (int idx18 = 0; idx18 < role_buff_list_len; ++idx18)
        {
            var struct19 = new p_actor_buff_toc();
            var struct19_buff_id = br.ReadInt32();
            struct19.buff_id = struct19_buff_id;
            var struct19_from_ids_len = br.ReadUInt16();
            var struct19_from_ids = new int[struct19_from_ids_len];
            for (int idx22 = 0; idx22 < struct19_from_ids_len; ++idx22)
            {
                var struct23 = br.ReadInt32();
                struct19_from_ids[idx22] = struct23;
            }
            struct19.from_ids = struct19_from_ids;
            var struct19_start_time = br.ReadInt32();
            struct19.start_time = struct19_start_time;
            var struct19_end_time = br.ReadInt32();
            struct19.end_time = struct19_end_time;
            role_buff_list[idx18] = struct19;
        }
        role.buff_list = role_buff_list;
        var role_life_info_len = br.ReadUInt16();
        var role_life_info = new p_life_info[role_life_info_len];
        for (int idx24 = 0; idx24 < role_life_info_len; ++idx24)
        {
            var struct25 = new p_life_info();
            var struct25_life = br.ReadSingle();
            struct25.life = struct25_life;
            var struct25_life_max = br.ReadSingle();
            struct25.life_max = struct25_life_max;
            var struct25_recover_speed = br.ReadInt32();
            struct25.recover_speed = struct25_recover_speed;
            var struct25_recover_max_speed = br.ReadInt32();
            struct25.recover_max_speed = struct25_recover_max_speed;
            role_life_info[idx24] = struct25;
        }
        role.life_info = role_life_info;
        var role_disp_part_len = br.ReadUInt16();
        var role_disp_part = new string[role_disp_part_len];
        for (int idx28 = 0; idx28 < role_disp_part_len; ++idx28)
        {
            var struct29 = LoadString(br);
            role_disp_part[idx28] = struct29;
        }
        role.disp_part = role_disp_part;
        var role_motions_len = br.ReadUInt16();
        var role_motions = new p_motion_info[role_motions_len];
        for (int idx30 = 0; idx30 < role_motions_len; ++idx30)
        {
            var struct31 = new p_motion_info();
            var struct31_id = br.ReadInt32();
            struct31.id = struct31_id;
            var struct31_type = br.ReadInt32();
            struct31.type = struct31_type;
            var struct31_start_time = br.ReadSingle();
            struct31.start_time = struct31_start_time;
            var struct31_end_time = br.ReadSingle();
            struct31.end_time = struct31_end_time;
            var struct31_motion_params_len = br.ReadUInt16();
            var struct31_motion_params = new int[struct31_motion_params_len];
            for (int idx34 = 0; idx34 < struct31_motion_params_len; ++idx34)
            {
                var struct35 = br.ReadInt32();
                struct31_motion_params[idx34] = struct35;
            }
            struct31.motion_params = struct31_motion_params;
            role_motions[idx30] = struct31;
        }
        role.motions = role_motions;
        var role_icon = br.ReadInt32();
        role.icon = role_icon;
        var role_level = br.ReadInt32();
        role.level = role_level;
        var role_praised = br.ReadInt32();
        role.praised = role_praised;
        var role_team_id = br.ReadInt32();
        role.team_id = role_team_id;
        var role_corps_id = br.ReadInt64();
        role.corps_id = role_corps_id;
        var role_honor = br.ReadInt32();
        role.honor = role_honor;
        var role_add_life_speed = br.ReadInt32();
        role.add_life_speed = role_add_life_speed;
        var role_hero_degrees_len = br.ReadUInt16();
        var role_hero_degrees = new degree_list[role_hero_degrees_len];
        for (int idx42 = 0; idx42 < role_hero_degrees_len; ++idx42)
        {
            var struct43 = new degree_list();
            var struct43_degree = br.ReadInt32();
            struct43.degree = struct43_degree;
            var struct43_hero_name = LoadString(br);
            struct43.hero_name = struct43_hero_name;
            role_hero_degrees[idx42] = struct43;
        }
        role.hero_degrees = role_hero_degrees;
        var role_vip_level = br.ReadInt32();
        role.vip_level = role_vip_level;
        var role_head_frame_id = br.ReadInt32();
        role.head_frame_id = role_head_frame_id;
        var role_herobroad_cast_id = br.ReadInt32();
        role.herobroad_cast_id = role_herobroad_cast_id;
        var role_skill_cd_list_len = br.ReadUInt16();
        var role_skill_cd_list = new p_fight_skill_cd[role_skill_cd_list_len];
        for (int idx46 = 0; idx46 < role_skill_cd_list_len; ++idx46)
        {
            var struct47 = new p_fight_skill_cd();
            var struct47_id = br.ReadInt32();
            struct47.id = struct47_id;
            var struct47_cd_time = br.ReadInt32();
            struct47.cd_time = struct47_cd_time;
            role_skill_cd_list[idx46] = struct47;
        }
        role.skill_cd_list = role_skill_cd_list;
        var role_power = br.ReadSingle();
        role.power = role_power;
        var role_contribute = br.ReadSingle();
        role.contribute = role_contribute;
        this.role = role;
        // effect_id comes after the whole role, including its trailing power and contribute
        // floats, and before sid.
        var effect_id = LoadString(br);
        this.effect_id = effect_id;
        sid = br.ReadUInt32();
    }
}
/// <summary>
/// Buff record read inline by toc_fight_game_info and toc_fight_join: buff_id, a counted from_ids
/// array, start_time and end_time, all int32.
/// </summary>
public class p_actor_buff_toc
{
    public int buff_id;
    public int[] from_ids;
    public int start_time;
    public int end_time;
}
