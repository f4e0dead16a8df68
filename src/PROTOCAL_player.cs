/*
 * Defines the binary messages of one message group, all reporting Typ "player": tos_ classes write
 * their fields with Save(BinaryWriter), toc_ classes fill their fields with Load(BinaryReader),
 * and the p_ and hero_degree classes are plain records that those loops fill or that sit unread
 * here. Each message also reports a Key, a Name equal to its class name and a numeric Id, and
 * where a tos_ and a toc_ class share a Key they share the Id too, as strengthen_chip does with
 * 131234. Fields travel in declaration order with no tags, arrays go as a UInt16 count followed by
 * their elements, and the inherited sid always closes the message. Reader and writer must
 * therefore agree field by field, since one extra or missing value shifts everything after it.
 */
using System.IO;

/// <summary>
/// Reads a single purchase record made of five Int32 values: item_id, item_uid, phased_number,
/// total_phased_number and mall_id, 20 bytes in all before the 4-byte sid.
/// </summary>
internal class toc_player_phased_item_new : toc_base
{
	public p_phased_purchase_item item;
	public override string Typ{ get { return "player" ; } }
	public override string Key{ get { return "phased_item_new" ; } }
	public override string Name{ get { return "toc_player_phased_item_new" ; } }
	public override int Id { get { return 131225 ; } }
	public override void Load(BinaryReader br)
	{
		// The record is built in a local and assigned to item only after all five reads return, so
		// a stream that ends early makes BinaryReader throw and leaves item as it was.
		p_phased_purchase_item _item = new p_phased_purchase_item();
		_item.item_id = br.ReadInt32();
		_item.item_uid = br.ReadInt32();
		_item.phased_number = br.ReadInt32();
		_item.total_phased_number = br.ReadInt32();
		_item.mall_id = br.ReadInt32();
		item = _item;
		// sid is read last as an unsigned 32-bit value, the same place every Save in this group
		// writes it.
		sid = br.ReadUInt32();
	}
}

/// <summary>
/// The body carries only the uid to drop, so a full message is 8 bytes: the Int32 item_uid and then
/// the UInt32 sid.
/// </summary>
internal class toc_player_phased_item_del : toc_base
{
	public int item_uid;
	public override string Typ{ get { return "player" ; } }
	public override string Key{ get { return "phased_item_del" ; } }
	public override string Name{ get { return "toc_player_phased_item_del" ; } }
	public override int Id { get { return 131226 ; } }
	public override void Load(BinaryReader br)
	{
		item_uid = br.ReadInt32();
		sid = br.ReadUInt32();
	}
}

internal class tos_player_start_match : tos_base
{
	public string match_type;
	public int stage;
	public string[] rules;
	public override string Typ{ get { return "player" ; } }
	public override string Key{ get { return "start_match" ; } }
	public override string Name{ get { return "tos_player_start_match" ; } }
	public override int Id { get { return 131227 ; } }
	/// <summary>
	/// Layout is match_type as a string, stage as a little-endian Int32, a UInt16 count of rules,
	/// each rule as a string, then sid.
	/// </summary>
	public override void Save(BinaryWriter bw)
	{
		tos_base.SaveString(bw, match_type);
		bw.Write(stage);

		// rules is copied to a local before it is checked and written. The two Assert calls state
		// the preconditions: the array is non-null and has at most short.MaxValue (32767) entries.
		var __rules = rules;
		Assert(__rules != null, "null value: this.rules", null);
		Assert(__rules.Length <= short.MaxValue, "this.rules length out of range:", __rules.Length);
		// The count prefix is written as a UInt16, so rules {"a","b","c"} puts 3 on the wire
		// followed by three strings. An empty array writes a 0 prefix and no elements.
		bw.Write((ushort)__rules.Length);
		for(int __rules_=0;__rules_<__rules.Length;++__rules_)
		{
			tos_base.SaveString(bw, __rules[__rules_]);
		}
		// sid is written after the array, so the reader can only reach it once every rule string
		// has been consumed.
		bw.Write(sid);
	}
}

/// <summary>
/// Has no payload fields, so Save emits only the 4-byte sid.
/// </summary>
internal class tos_player_stop_match : tos_base
{
	public override string Typ{ get { return "player" ; } }
	public override string Key{ get { return "stop_match" ; } }
	public override string Name{ get { return "tos_player_stop_match" ; } }
	public override int Id { get { return 131228 ; } }
	public override void Save(BinaryWriter bw)
	{
		bw.Write(sid);
	}
}

internal class tos_player_set_default_scene_args : tos_base
{
	public string rule;
	public int map;
	public override string Typ{ get { return "player" ; } }
	public override string Key{ get { return "set_default_scene_args" ; } }
	public override string Name{ get { return "tos_player_set_default_scene_args" ; } }
	public override int Id { get { return 131229 ; } }
	/// <summary>
	/// rule is written before map, and the peer must read them in that order or it would treat the
	/// map bytes as part of a string.
	/// </summary>
	public override void Save(BinaryWriter bw)
	{
		tos_base.SaveString(bw, rule);
		bw.Write(map);
		bw.Write(sid);
	}
}

internal class tos_player_change_nickname : tos_base
{
	public string nick;
	public override string Typ{ get { return "player" ; } }
	public override string Key{ get { return "change_nickname" ; } }
	public override string Name{ get { return "tos_player_change_nickname" ; } }
	public override int Id { get { return 131230 ; } }
	/// <summary>
	/// The whole body is the nickname string written through the base class helper, followed by
	/// sid.
	/// </summary>
	public override void Save(BinaryWriter bw)
	{
		tos_base.SaveString(bw, nick);
		bw.Write(sid);
	}
}

public class p_chip_attr
{
	public int id;
	public float value;
}

public class p_chip_data
{
	public int level;
	public int color;
	public p_chip_attr base_attr;
	public p_chip_attr extra_attr;
	public p_chip_attr[] add_attr;
}

internal class tos_player_resolve_chip : tos_base
{
	public int uid;
	public override string Typ{ get { return "player" ; } }
	public override string Key{ get { return "resolve_chip" ; } }
	public override string Name{ get { return "tos_player_resolve_chip" ; } }
	public override int Id { get { return 131231 ; } }
	/// <summary>
	/// Writes uid and then sid, 8 bytes in total.
	/// </summary>
	public override void Save(BinaryWriter bw)
	{
		bw.Write(uid);
		bw.Write(sid);
	}
}

/// <summary>
/// Body is group then uid, both Int32. remove_chip below has exactly the same layout, so only the
/// Key and Id (131232 here, 131233 there) set the two apart.
/// </summary>
internal class tos_player_equip_chip : tos_base
{
	public int group;
	public int uid;
	public override string Typ{ get { return "player" ; } }
	public override string Key{ get { return "equip_chip" ; } }
	public override string Name{ get { return "tos_player_equip_chip" ; } }
	public override int Id { get { return 131232 ; } }
	public override void Save(BinaryWriter bw)
	{
		bw.Write(group);
		bw.Write(uid);
		bw.Write(sid);
	}
}

/// <summary>
/// Same group-then-uid layout as equip_chip, under its own Key and Id.
/// </summary>
internal class tos_player_remove_chip : tos_base
{
	public int group;
	public int uid;
	public override string Typ{ get { return "player" ; } }
	public override string Key{ get { return "remove_chip" ; } }
	public override string Name{ get { return "tos_player_remove_chip" ; } }
	public override int Id { get { return 131233 ; } }
	public override void Save(BinaryWriter bw)
	{
		bw.Write(group);
		bw.Write(uid);
		bw.Write(sid);
	}
}

/// <summary>
/// Sends only the uid of the chip. The reply with the same Id, 131234, echoes that uid and adds a
/// success flag.
/// </summary>
internal class tos_player_strengthen_chip : tos_base
{
	public int uid;
	public override string Typ{ get { return "player" ; } }
	public override string Key{ get { return "strengthen_chip" ; } }
	public override string Name{ get { return "tos_player_strengthen_chip" ; } }
	public override int Id { get { return 131234 ; } }
	public override void Save(BinaryWriter bw)
	{
		bw.Write(uid);
		bw.Write(sid);
	}
}

internal class toc_player_strengthen_chip : toc_base
{
	public int uid;
	public bool success;
	public override string Typ{ get { return "player" ; } }
	public override string Key{ get { return "strengthen_chip" ; } }
	public override string Name{ get { return "toc_player_strengthen_chip" ; } }
	public override int Id { get { return 131234 ; } }
	public override void Load(BinaryReader br)
	{
		uid = br.ReadInt32();
		// ReadBoolean consumes a single byte and gives true for any nonzero value, so the reply
		// body is 4 + 1 + 4 = 9 bytes including sid.
		success = br.ReadBoolean();
		sid = br.ReadUInt32();
	}
}

/// <summary>
/// Reads two Int32 honor values and then a list of reward items.
/// </summary>
internal class toc_player_reset_honor : toc_base
{
	public int honor;
	public int last_honor;
	public ItemInfo[] item_reward;
	public override string Typ{ get { return "player" ; } }
	public override string Key{ get { return "reset_honor" ; } }
	public override string Name{ get { return "toc_player_reset_honor" ; } }
	public override int Id { get { return 131235 ; } }
	public override void Load(BinaryReader br)
	{
		honor = br.ReadInt32();
		last_honor = br.ReadInt32();
		// The reward count is an unsigned 16-bit prefix, so it ranges from 0 to 65535. Each entry
		// is ID and cnt as Int32 and day as Single, 12 bytes. For a count of 2, that is 2 + 24 =
		// 26 bytes before sid.
		int __tmp_count_item_reward = br.ReadUInt16();
		// A zero count yields an empty array, not null, so callers can iterate item_reward without
		// a null check once Load has run.
		var __tmp_item_reward = new ItemInfo[__tmp_count_item_reward];
		for(int __tmp_i_item_reward=0;__tmp_i_item_reward<__tmp_count_item_reward;++__tmp_i_item_reward)
		{
			ItemInfo __tmp_ac_item_reward = new ItemInfo();
			__tmp_ac_item_reward.ID = br.ReadInt32();
			__tmp_ac_item_reward.cnt = br.ReadInt32();
			// day is read as a 4-byte float. Reading it as an Int32 would keep the size but give a
			// different value.
			__tmp_ac_item_reward.day = br.ReadSingle();
			__tmp_item_reward[__tmp_i_item_reward] = __tmp_ac_item_reward;
		}
		item_reward = __tmp_item_reward;
		sid = br.ReadUInt32();
	}
}

/// <summary>
/// Request and reply under Id 131236 both carry the single Int32 evaluate, so their bodies have the
/// same 8-byte shape.
/// </summary>
internal class tos_player_end_settle_evaluate : tos_base
{
	public int evaluate;
	public override string Typ{ get { return "player" ; } }
	public override string Key{ get { return "end_settle_evaluate" ; } }
	public override string Name{ get { return "tos_player_end_settle_evaluate" ; } }
	public override int Id { get { return 131236 ; } }
	public override void Save(BinaryWriter bw)
	{
		bw.Write(evaluate);
		bw.Write(sid);
	}
}

internal class toc_player_end_settle_evaluate : toc_base
{
	public int evaluate;
	public override string Typ{ get { return "player" ; } }
	public override string Key{ get { return "end_settle_evaluate" ; } }
	public override string Name{ get { return "toc_player_end_settle_evaluate" ; } }
	public override int Id { get { return 131236 ; } }
	public override void Load(BinaryReader br)
	{
		evaluate = br.ReadInt32();
		sid = br.ReadUInt32();
	}
}

internal class tos_player_end_settle_like : tos_base
{
	public int actor;
	public long player_id;
	public override string Typ{ get { return "player" ; } }
	public override string Key{ get { return "end_settle_like" ; } }
	public override string Name{ get { return "tos_player_end_settle_like" ; } }
	public override int Id { get { return 131237 ; } }
	public override void Save(BinaryWriter bw)
	{
		// actor is 4 bytes and player_id is a long, so it takes 8. The body is 16 bytes with sid.
		bw.Write(actor);
		bw.Write(player_id);
		bw.Write(sid);
	}
}

/// <summary>
/// Reads the same actor and player_id the request writes, then an extra Int32 settle_like before
/// sid.
/// </summary>
internal class toc_player_end_settle_like : toc_base
{
	public int actor;
	public long player_id;
	public int settle_like;
	public override string Typ{ get { return "player" ; } }
	public override string Key{ get { return "end_settle_like" ; } }
	public override string Name{ get { return "toc_player_end_settle_like" ; } }
	public override int Id { get { return 131237 ; } }
	public override void Load(BinaryReader br)
	{
		actor = br.ReadInt32();
		player_id = br.ReadInt64();
		settle_like = br.ReadInt32();
		sid = br.ReadUInt32();
	}
}

internal class tos_player_end_settle_add_exp : tos_base
{
	public int exp_add;
	public override string Typ{ get { return "player" ; } }
	public override string Key{ get { return "end_settle_add_exp" ; } }
	public override string Name{ get { return "tos_player_end_settle_add_exp" ; } }
	public override int Id { get { return 131238 ; } }
	/// <summary>
	/// The request sends a single Int32 exp_add, while the reply with the same Id returns exp_add
	/// as an array.
	/// </summary>
	public override void Save(BinaryWriter bw)
	{
		bw.Write(exp_add);
		bw.Write(sid);
	}
}

internal class toc_player_end_settle_add_exp : toc_base
{
	public int exp;
	public int[] exp_add;
	public int level;
	public int level_add;
	public override string Typ{ get { return "player" ; } }
	public override string Key{ get { return "end_settle_add_exp" ; } }
	public override string Name{ get { return "toc_player_end_settle_add_exp" ; } }
	public override int Id { get { return 131238 ; } }
	public override void Load(BinaryReader br)
	{
		exp = br.ReadInt32();
		// exp_add has its own UInt16 count followed by that many Int32 values. level and level_add
		// are read only after the whole array, so a wrong count shifts both of them and sid.
		int __tmp_count_exp_add = br.ReadUInt16();
		var __tmp_exp_add = new int[__tmp_count_exp_add];
		for(int __tmp_i_exp_add=0;__tmp_i_exp_add<__tmp_count_exp_add;++__tmp_i_exp_add)
		{
			__tmp_exp_add[__tmp_i_exp_add] = br.ReadInt32();
		}
		exp_add = __tmp_exp_add;
		level = br.ReadInt32();
		level_add = br.ReadInt32();
		sid = br.ReadUInt32();
	}
}

internal class tos_player_daily_mission_activity : tos_base
{
	public override string Typ{ get { return "player" ; } }
	public override string Key{ get { return "daily_mission_activity" ; } }
	public override string Name{ get { return "tos_player_daily_mission_activity" ; } }
	public override int Id { get { return 131239 ; } }
	/// <summary>
	/// No payload; only sid is written. The reply with Id 131239 returns the daily_activity value.
	/// </summary>
	public override void Save(BinaryWriter bw)
	{
		bw.Write(sid);
	}
}

internal class toc_player_daily_mission_activity : toc_base
{
	public int daily_activity;
	public override string Typ{ get { return "player" ; } }
	public override string Key{ get { return "daily_mission_activity" ; } }
	public override string Name{ get { return "toc_player_daily_mission_activity" ; } }
	public override int Id { get { return 131239 ; } }
	public override void Load(BinaryReader br)
	{
		daily_activity = br.ReadInt32();
		sid = br.ReadUInt32();
	}
}

internal class tos_player_hero_mission_activity : tos_base
{
	public override string Typ{ get { return "player" ; } }
	public override string Key{ get { return "hero_mission_activity" ; } }
	public override string Name{ get { return "tos_player_hero_mission_activity" ; } }
	public override int Id { get { return 131240 ; } }
	/// <summary>
	/// No payload; only sid is written. The reply returns per-hero mission lists.
	/// </summary>
	public override void Save(BinaryWriter bw)
	{
		bw.Write(sid);
	}
}

/// <summary>
/// Filled by toc_player_hero_mission_activity. Every instance it builds has a non-null mission
/// array, which is empty when that hero's count is 0.
/// </summary>
public class p_hero_mission_activity_data
{
	public int hero_id;
	public p_mission_data_toc[] mission;
	public int current_activity;
}

internal class toc_player_hero_mission_activity : toc_base
{
	public p_hero_mission_activity_data[] hero_mission_data;
	public override string Typ{ get { return "player" ; } }
	public override string Key{ get { return "hero_mission_activity" ; } }
	public override string Name{ get { return "toc_player_hero_mission_activity" ; } }
	public override int Id { get { return 131240 ; } }
	public override void Load(BinaryReader br)
	{
		// The outer count gives how many hero entries follow. Each entry is hero_id, a nested
		// mission list and current_activity, in that order.
		int __tmp_count_hero_mission_data = br.ReadUInt16();
		var __tmp_hero_mission_data = new p_hero_mission_activity_data[__tmp_count_hero_mission_data];
		for(int __tmp_i_hero_mission_data=0;__tmp_i_hero_mission_data<__tmp_count_hero_mission_data;++__tmp_i_hero_mission_data)
		{
			p_hero_mission_activity_data __tmp_ac_hero_mission_data = new p_hero_mission_activity_data();
			__tmp_ac_hero_mission_data.hero_id = br.ReadInt32();

			// Each hero has its own mission count, read after hero_id. Every mission is id, status
			// and progress as Int32, 12 bytes. For one hero with 2 missions, the bytes before sid
			// are 2 + 4 + 2 + 24 + 4 = 36.
			int __tmp_count_mission = br.ReadUInt16();
			var __tmp_mission = new p_mission_data_toc[__tmp_count_mission];
			for(int __tmp_i_mission=0;__tmp_i_mission<__tmp_count_mission;++__tmp_i_mission)
			{
				p_mission_data_toc __tmp_ac_mission = new p_mission_data_toc();
				__tmp_ac_mission.id = br.ReadInt32();
				__tmp_ac_mission.status = br.ReadInt32();
				__tmp_ac_mission.progress = br.ReadInt32();
				__tmp_mission[__tmp_i_mission] = __tmp_ac_mission;
			}
			__tmp_ac_hero_mission_data.mission = __tmp_mission;
			// current_activity is read only after that hero's missions. With a mission count of 0,
			// it follows the count directly.
			__tmp_ac_hero_mission_data.current_activity = br.ReadInt32();
			__tmp_hero_mission_data[__tmp_i_hero_mission_data] = __tmp_ac_hero_mission_data;
		}
		hero_mission_data = __tmp_hero_mission_data;
		sid = br.ReadUInt32();
	}
}

internal class tos_player_view_career_data : tos_base
{
	public long player_id;
	public override string Typ{ get { return "player" ; } }
	public override string Key{ get { return "view_career_data" ; } }
	public override string Name{ get { return "tos_player_view_career_data" ; } }
	public override int Id { get { return 131241 ; } }
	/// <summary>
	/// Asks by numeric player_id, written as 8 bytes. The _by_name request carries a string
	/// instead.
	/// </summary>
	public override void Save(BinaryWriter bw)
	{
		bw.Write(player_id);
		bw.Write(sid);
	}
}

/// <summary>
/// Load reads these fields in declaration order: one string, then 24 Int32 values, 96 bytes per
/// entry after the name. The ten attributed fields from cure_sum on are read unconditionally, like
/// the others.
/// </summary>
public class p_view_career_data
{
	public string game_mode_name;
	public int hero_play_time;
	public int battle_win_count;
	public int battle_count;
	public int murder_sum_max_per_game;
	public int murder;
	public int kill_sum_max_per_game;
	public int kill_sum;
	public int damage_sum_max_per_game;
	public int damage_sum;
	public int gold_medal_sum;
	public int silver_medal_sum;
	public int copper_medal_sum;
	public int current_honor;
	public int max_honor;
	[global::졶.NORVINOSerialize(0, false)]
	public int cure_sum;
	[global::졶.NORVINOSerialize(0, false)]
	public int cure_sum_max_per_game;
	[global::졶.NORVINOSerialize(0, false)]
	public int single_wipe_out;
	[global::졶.NORVINOSerialize(0, false)]
	public int single_wipe_out_max_per_game;
	[global::졶.NORVINOSerialize(0, false)]
	public int target_kill;
	[global::졶.NORVINOSerialize(0, false)]
	public int target_kill_max_per_game;
	[global::졶.NORVINOSerialize(0, false)]
	public int target_time;
	[global::졶.NORVINOSerialize(0, false)]
	public int target_time_max_per_game;
	[global::졶.NORVINOSerialize(0, false)]
	public int hold_on_fire;
	[global::졶.NORVINOSerialize(0, false)]
	public int hold_on_fire_max_per_game;
}

internal class toc_player_view_career_data : toc_base
{
	public p_view_career_data[] view_career_data;
	public long player_id;
	public long cur_exp;
	public long total_exp;
	public int sex;
	public int level;
	public string name;
	public int icon;
	public int forever_hero_count;
	public int forever_role_count;
	public int match_count;
	public int like_count;
	public int win_count;
	[global::졶.NORVINOSerialize(0, false)]
	public int vip_level;
	[global::졶.NORVINOSerialize(0, false)]
	public int head_frame_id;
	public override string Typ{ get { return "player" ; } }
	public override string Key{ get { return "view_career_data" ; } }
	public override string Name{ get { return "toc_player_view_career_data" ; } }
	public override int Id { get { return 131241 ; } }
	public override void Load(BinaryReader br)
	{
		// The per-mode career array comes first, with each entry built by the 25 reads below. A
		// count of 0 gives an empty array and goes straight to player_id.
		int __tmp_count_view_career_data = br.ReadUInt16();
		var __tmp_view_career_data = new p_view_career_data[__tmp_count_view_career_data];
		for(int __tmp_i_view_career_data=0;__tmp_i_view_career_data<__tmp_count_view_career_data;++__tmp_i_view_career_data)
		{
			p_view_career_data __tmp_ac_view_career_data = new p_view_career_data();
			__tmp_ac_view_career_data.game_mode_name = toc_base.LoadString(br);
			__tmp_ac_view_career_data.hero_play_time = br.ReadInt32();
			__tmp_ac_view_career_data.battle_win_count = br.ReadInt32();
			__tmp_ac_view_career_data.battle_count = br.ReadInt32();
			__tmp_ac_view_career_data.murder_sum_max_per_game = br.ReadInt32();
			__tmp_ac_view_career_data.murder = br.ReadInt32();
			__tmp_ac_view_career_data.kill_sum_max_per_game = br.ReadInt32();
			__tmp_ac_view_career_data.kill_sum = br.ReadInt32();
			__tmp_ac_view_career_data.damage_sum_max_per_game = br.ReadInt32();
			__tmp_ac_view_career_data.damage_sum = br.ReadInt32();
			__tmp_ac_view_career_data.gold_medal_sum = br.ReadInt32();
			__tmp_ac_view_career_data.silver_medal_sum = br.ReadInt32();
			__tmp_ac_view_career_data.copper_medal_sum = br.ReadInt32();
			__tmp_ac_view_career_data.current_honor = br.ReadInt32();
			__tmp_ac_view_career_data.max_honor = br.ReadInt32();
			// These ten reads continue right after max_honor. Removing any one of them would shift
			// every later field, including player_id and sid.
			__tmp_ac_view_career_data.cure_sum = br.ReadInt32();
			__tmp_ac_view_career_data.cure_sum_max_per_game = br.ReadInt32();
			__tmp_ac_view_career_data.single_wipe_out = br.ReadInt32();
			__tmp_ac_view_career_data.single_wipe_out_max_per_game = br.ReadInt32();
			__tmp_ac_view_career_data.target_kill = br.ReadInt32();
			__tmp_ac_view_career_data.target_kill_max_per_game = br.ReadInt32();
			__tmp_ac_view_career_data.target_time = br.ReadInt32();
			__tmp_ac_view_career_data.target_time_max_per_game = br.ReadInt32();
			__tmp_ac_view_career_data.hold_on_fire = br.ReadInt32();
			__tmp_ac_view_career_data.hold_on_fire_max_per_game = br.ReadInt32();
			__tmp_view_career_data[__tmp_i_view_career_data] = __tmp_ac_view_career_data;
		}
		view_career_data = __tmp_view_career_data;
		// The player-level values follow the whole mode array: three Int64 values, then sex and
		// level, the name string and the Int32 counters.
		player_id = br.ReadInt64();
		cur_exp = br.ReadInt64();
		total_exp = br.ReadInt64();
		sex = br.ReadInt32();
		level = br.ReadInt32();
		name = toc_base.LoadString(br);
		icon = br.ReadInt32();
		forever_hero_count = br.ReadInt32();
		forever_role_count = br.ReadInt32();
		match_count = br.ReadInt32();
		like_count = br.ReadInt32();
		win_count = br.ReadInt32();
		// vip_level and head_frame_id are read every time, as the last two Int32 values before
		// sid.
		vip_level = br.ReadInt32();
		head_frame_id = br.ReadInt32();
		sid = br.ReadUInt32();
	}
}

internal class tos_player_view_hero_career_data : tos_base
{
	public long player_id;
	public override string Typ{ get { return "player" ; } }
	public override string Key{ get { return "view_hero_career_data" ; } }
	public override string Name{ get { return "tos_player_view_hero_career_data" ; } }
	public override int Id { get { return 131242 ; } }
	public override void Save(BinaryWriter bw)
	{
		// Same shape as the view_career_data request: an 8-byte player_id and then sid, under its
		// own Id.
		bw.Write(player_id);
		bw.Write(sid);
	}
}

/// <summary>
/// hero_battle_count and hero_win_battle_count are stored as float and read with ReadSingle. The
/// other counters are Int32, so changing either type would change the wire layout.
/// </summary>
public class p_view_hero_career_data_hero_data
{
	public string hero_name;
	public int hero_play_time;
	public float hero_battle_count;
	public float hero_win_battle_count;
	public int kill_sum;
	public int dead_sum;
	public int hero_gold;
	public int hero_silver;
	public int hero_copper;
	public int hero_honor;
	[global::졶.NORVINOSerialize(0, false)]
	public int hero_degree;
}

/// <summary>
/// Groups hero records under one game mode name. Load gives hero_data an array, which is empty when
/// the count is 0.
/// </summary>
public class p_view_hero_career_data_game_mode_data
{
	public string game_mode_name;
	public p_view_hero_career_data_hero_data[] hero_data;
}

internal class toc_player_view_hero_career_data : toc_base
{
	public p_view_hero_career_data_game_mode_data[] mode_data;
	public long player_id;
	public override string Typ{ get { return "player" ; } }
	public override string Key{ get { return "view_hero_career_data" ; } }
	public override string Name{ get { return "toc_player_view_hero_career_data" ; } }
	public override int Id { get { return 131242 ; } }
	public override void Load(BinaryReader br)
	{
		// The outer count is the number of game modes. Each mode is a name string followed by its
		// own UInt16-prefixed list of hero records.
		int __tmp_count_mode_data = br.ReadUInt16();
		var __tmp_mode_data = new p_view_hero_career_data_game_mode_data[__tmp_count_mode_data];
		for(int __tmp_i_mode_data=0;__tmp_i_mode_data<__tmp_count_mode_data;++__tmp_i_mode_data)
		{
			p_view_hero_career_data_game_mode_data __tmp_ac_mode_data = new p_view_hero_career_data_game_mode_data();
			__tmp_ac_mode_data.game_mode_name = toc_base.LoadString(br);

			// The hero count is read right after the mode name. Each hero record is a string and
			// then ten 4-byte values in the order declared in p_view_hero_career_data_hero_data.
			int __tmp_count_hero_data = br.ReadUInt16();
			var __tmp_hero_data = new p_view_hero_career_data_hero_data[__tmp_count_hero_data];
			for(int __tmp_i_hero_data=0;__tmp_i_hero_data<__tmp_count_hero_data;++__tmp_i_hero_data)
			{
				p_view_hero_career_data_hero_data __tmp_ac_hero_data = new p_view_hero_career_data_hero_data();
				__tmp_ac_hero_data.hero_name = toc_base.LoadString(br);
				__tmp_ac_hero_data.hero_play_time = br.ReadInt32();
				__tmp_ac_hero_data.hero_battle_count = br.ReadSingle();
				__tmp_ac_hero_data.hero_win_battle_count = br.ReadSingle();
				__tmp_ac_hero_data.kill_sum = br.ReadInt32();
				__tmp_ac_hero_data.dead_sum = br.ReadInt32();
				__tmp_ac_hero_data.hero_gold = br.ReadInt32();
				__tmp_ac_hero_data.hero_silver = br.ReadInt32();
				__tmp_ac_hero_data.hero_copper = br.ReadInt32();
				__tmp_ac_hero_data.hero_honor = br.ReadInt32();
				// hero_degree is read unconditionally as the last value of each hero record,
				// before the next hero or mode begins.
				__tmp_ac_hero_data.hero_degree = br.ReadInt32();
				__tmp_hero_data[__tmp_i_hero_data] = __tmp_ac_hero_data;
			}
			__tmp_ac_mode_data.hero_data = __tmp_hero_data;
			__tmp_mode_data[__tmp_i_mode_data] = __tmp_ac_mode_data;
		}
		mode_data = __tmp_mode_data;
		// player_id is read only after all modes and their heroes have been consumed, and sid
		// follows it.
		player_id = br.ReadInt64();
		sid = br.ReadUInt32();
	}
}

internal class tos_player_share_success : tos_base
{
	public override string Typ{ get { return "player" ; } }
	public override string Key{ get { return "share_success" ; } }
	public override string Name{ get { return "tos_player_share_success" ; } }
	public override int Id { get { return 131243 ; } }
	/// <summary>
	/// No payload; only sid is written.
	/// </summary>
	public override void Save(BinaryWriter bw)
	{
		bw.Write(sid);
	}
}

/// <summary>
/// Has the same layout as the hero_career by-name request below: one string and then sid. The Key
/// and Id differ (131244 here, 131245 there).
/// </summary>
internal class tos_player_view_career_data_by_name : tos_base
{
	public string player_name;
	public override string Typ{ get { return "player" ; } }
	public override string Key{ get { return "view_career_data_by_name" ; } }
	public override string Name{ get { return "tos_player_view_career_data_by_name" ; } }
	public override int Id { get { return 131244 ; } }
	public override void Save(BinaryWriter bw)
	{
		tos_base.SaveString(bw, player_name);
		bw.Write(sid);
	}
}

internal class tos_player_view_hero_career_data_by_name : tos_base
{
	public string player_name;
	public override string Typ{ get { return "player" ; } }
	public override string Key{ get { return "view_hero_career_data_by_name" ; } }
	public override string Name{ get { return "tos_player_view_hero_career_data_by_name" ; } }
	public override int Id { get { return 131245 ; } }
	public override void Save(BinaryWriter bw)
	{
		tos_base.SaveString(bw, player_name);
		bw.Write(sid);
	}
}

internal class tos_player_hero_degree : tos_base
{
	public override string Typ{ get { return "player" ; } }
	public override string Key{ get { return "hero_degree" ; } }
	public override string Name{ get { return "tos_player_hero_degree" ; } }
	public override int Id { get { return 131246 ; } }
	/// <summary>
	/// No payload; only sid is written. The reply returns the proficiency list.
	/// </summary>
	public override void Save(BinaryWriter bw)
	{
		bw.Write(sid);
	}
}

public class hero_degree
{
	public string hero_name;
	public int degree;
}

internal class toc_player_hero_degree : toc_base
{
	public hero_degree[] proficiency_list;
	public override string Typ{ get { return "player" ; } }
	public override string Key{ get { return "hero_degree" ; } }
	public override string Name{ get { return "toc_player_hero_degree" ; } }
	public override int Id { get { return 131246 ; } }
	/// <summary>
	/// Each list entry is a name string and then an Int32 degree. With a count of 0, only the
	/// 2-byte prefix precedes sid.
	/// </summary>
	public override void Load(BinaryReader br)
	{
		int __tmp_count_proficiency_list = br.ReadUInt16();
		var __tmp_proficiency_list = new hero_degree[__tmp_count_proficiency_list];
		for(int __tmp_i_proficiency_list=0;__tmp_i_proficiency_list<__tmp_count_proficiency_list;++__tmp_i_proficiency_list)
		{
			hero_degree __tmp_ac_proficiency_list = new hero_degree();
			__tmp_ac_proficiency_list.hero_name = toc_base.LoadString(br);
			__tmp_ac_proficiency_list.degree = br.ReadInt32();
			__tmp_proficiency_list[__tmp_i_proficiency_list] = __tmp_ac_proficiency_list;
		}
		proficiency_list = __tmp_proficiency_list;
		sid = br.ReadUInt32();
	}
}

internal class tos_player_buy_rune_page : tos_base
{
	public int page_id;
	public override string Typ{ get { return "player" ; } }
	public override string Key{ get { return "buy_rune_page" ; } }
	public override string Name{ get { return "tos_player_buy_rune_page" ; } }
	public override int Id { get { return 131247 ; } }
	public override void Save(BinaryWriter bw)
	{
		bw.Write(page_id);
		bw.Write(sid);
	}
}

/// <summary>
/// The reply echoes only page_id, 8 bytes including sid.
/// </summary>
internal class toc_player_buy_rune_page : toc_base
{
	public int page_id;
	public override string Typ{ get { return "player" ; } }
	public override string Key{ get { return "buy_rune_page" ; } }
	public override string Name{ get { return "toc_player_buy_rune_page" ; } }
	public override int Id { get { return 131247 ; } }
	public override void Load(BinaryReader br)
	{
		page_id = br.ReadInt32();
		sid = br.ReadUInt32();
	}
}

internal class tos_player_name_rune_page : tos_base
{
	public int page_id;
	public string name;
	public override string Typ{ get { return "player" ; } }
	public override string Key{ get { return "name_rune_page" ; } }
	public override string Name{ get { return "tos_player_name_rune_page" ; } }
	public override int Id { get { return 131248 ; } }
	public override void Save(BinaryWriter bw)
	{
		// page_id is written before the name string. The reply with Id 131248 reads the same two
		// fields in the same order.
		bw.Write(page_id);
		tos_base.SaveString(bw, name);
		bw.Write(sid);
	}
}

internal class toc_player_name_rune_page : toc_base
{
	public int page_id;
	public string name;
	public override string Typ{ get { return "player" ; } }
	public override string Key{ get { return "name_rune_page" ; } }
	public override string Name{ get { return "toc_player_name_rune_page" ; } }
	public override int Id { get { return 131248 ; } }
	public override void Load(BinaryReader br)
	{
		page_id = br.ReadInt32();
		name = toc_base.LoadString(br);
		sid = br.ReadUInt32();
	}
}

internal class tos_player_equip_rune : tos_base
{
	public int page_id;
	public int idx;
	public int uid;
	public override string Typ{ get { return "player" ; } }
	public override string Key{ get { return "equip_rune" ; } }
	public override string Name{ get { return "tos_player_equip_rune" ; } }
	public override int Id { get { return 131249 ; } }
	/// <summary>
	/// Three Int32 values go out in order page_id, idx, uid, so the body is 16 bytes with sid. The
	/// reply reads the same three values back in the same order.
	/// </summary>
	public override void Save(BinaryWriter bw)
	{
		bw.Write(page_id);
		bw.Write(idx);
		bw.Write(uid);
		bw.Write(sid);
	}
}

internal class toc_player_equip_rune : toc_base
{
	public int page_id;
	public int idx;
	public int uid;
	public override string Typ{ get { return "player" ; } }
	public override string Key{ get { return "equip_rune" ; } }
	public override string Name{ get { return "toc_player_equip_rune" ; } }
	public override int Id { get { return 131249 ; } }
	public override void Load(BinaryReader br)
	{
		page_id = br.ReadInt32();
		idx = br.ReadInt32();
		uid = br.ReadInt32();
		sid = br.ReadUInt32();
	}
}

internal class tos_player_sell_rune : tos_base
{
	public int[] uids;
	public int[] amounts;
	public override string Typ{ get { return "player" ; } }
	public override string Key{ get { return "sell_rune" ; } }
	public override string Name{ get { return "tos_player_sell_rune" ; } }
	public override int Id { get { return 131250 ; } }
	public override void Save(BinaryWriter bw)
	{
		// uids and amounts each get their own null and length Assert and their own UInt16 prefix.
		// The two lengths are written separately from each other.
		var __uids = uids;
		Assert(__uids != null, "null value: this.uids", null);
		Assert(__uids.Length <= short.MaxValue, "this.uids length out of range:", __uids.Length);
		bw.Write((ushort)__uids.Length);
		for(int __uids_=0;__uids_<__uids.Length;++__uids_)
		{
			bw.Write(__uids[__uids_]);
		}

		var __amounts = amounts;
		Assert(__amounts != null, "null value: this.amounts", null);
		Assert(__amounts.Length <= short.MaxValue, "this.amounts length out of range:", __amounts.Length);
		// For uids {7, 9} and amounts {1, 1}, the stream is UInt16 2, Int32 7, Int32 9, UInt16 2,
		// Int32 1, Int32 1, then sid.
		bw.Write((ushort)__amounts.Length);
		for(int __amounts_=0;__amounts_<__amounts.Length;++__amounts_)
		{
			bw.Write(__amounts[__amounts_]);
		}
		bw.Write(sid);
	}
}

internal class toc_player_sell_rune : toc_base
{
	public string[] money_type;
	public int[] money_amount;
	public override string Typ{ get { return "player" ; } }
	public override string Key{ get { return "sell_rune" ; } }
	public override string Name{ get { return "toc_player_sell_rune" ; } }
	public override int Id { get { return 131250 ; } }
	public override void Load(BinaryReader br)
	{
		// The reply holds two separately counted lists, money_type strings and money_amount Int32
		// values. The second count is read only after every string in the first list.
		int __tmp_count_money_type = br.ReadUInt16();
		var __tmp_money_type = new string[__tmp_count_money_type];
		for(int __tmp_i_money_type=0;__tmp_i_money_type<__tmp_count_money_type;++__tmp_i_money_type)
		{
			__tmp_money_type[__tmp_i_money_type] = toc_base.LoadString(br);
		}
		money_type = __tmp_money_type;

		int __tmp_count_money_amount = br.ReadUInt16();
		var __tmp_money_amount = new int[__tmp_count_money_amount];
		for(int __tmp_i_money_amount=0;__tmp_i_money_amount<__tmp_count_money_amount;++__tmp_i_money_amount)
		{
			__tmp_money_amount[__tmp_i_money_amount] = br.ReadInt32();
		}
		money_amount = __tmp_money_amount;
		sid = br.ReadUInt32();
	}
}

internal class tos_player_rune_lottery : tos_base
{
	public int id;
	public override string Typ{ get { return "player" ; } }
	public override string Key{ get { return "rune_lottery" ; } }
	public override string Name{ get { return "tos_player_rune_lottery" ; } }
	public override int Id { get { return 131251 ; } }
	/// <summary>
	/// Sends a single Int32 id. The reply with Id 131251 echoes it and adds the drawn items.
	/// </summary>
	public override void Save(BinaryWriter bw)
	{
		bw.Write(id);
		bw.Write(sid);
	}
}

internal class toc_player_rune_lottery : toc_base
{
	public int id;
	public ItemInfo[] items;
	public override string Typ{ get { return "player" ; } }
	public override string Key{ get { return "rune_lottery" ; } }
	public override string Name{ get { return "toc_player_rune_lottery" ; } }
	public override int Id { get { return 131251 ; } }
	public override void Load(BinaryReader br)
	{
		id = br.ReadInt32();

		// Items use the same 12-byte ItemInfo layout as reset_honor: ID, cnt and then day as a
		// float. A count of 3 means 2 + 36 bytes before sid.
		int __tmp_count_items = br.ReadUInt16();
		var __tmp_items = new ItemInfo[__tmp_count_items];
		for(int __tmp_i_items=0;__tmp_i_items<__tmp_count_items;++__tmp_i_items)
		{
			ItemInfo __tmp_ac_items = new ItemInfo();
			__tmp_ac_items.ID = br.ReadInt32();
			__tmp_ac_items.cnt = br.ReadInt32();
			__tmp_ac_items.day = br.ReadSingle();
			__tmp_items[__tmp_i_items] = __tmp_ac_items;
		}
		items = __tmp_items;
		sid = br.ReadUInt32();
	}
}
