/*
 * Plain data holders for one fighter in a match. p_fight_role groups identity, combat status,
 * position, buffs, appearance and ranking values. It nests degree_list entries, each pairing a
 * degree with a hero name, and p_fight_skill_cd entries for per-skill cooldowns. None of these
 * types has any behaviour; other code fills and reads their fields.
 */
using System;

public class degree_list
{
    public System.Int32 degree;
    public System.String hero_name;
}
/// <summary>
/// Pairs a skill id with its cooldown time; arrays of these sit in skill_cd_list.
/// </summary>
public class p_fight_skill_cd
{
    public System.Int32 id;
    public System.Int32 cd_time;
}
class p_fight_role {
	public System.Int32 id;
	public System.Int64 pid;
	public System.Int32 hero_id;
	public System.Int32 select_hero_id;
	public System.Int32 life;
	public System.Int32 last_armor;
	public System.Int32 last_damage_time;
	public System.Int32 last_act_time;
	public System.Int32 cur_weapon;
	public System.Int32 god_end;
	public System.Int32 state;
	public System.Int32 camp;
	public System.String name;
	public System.Single[] pos;
	public p_actor_buff_toc[] buff_list;
	public p_life_info[] life_info;
	public System.String[] disp_part;
	[global::졶.NORVINOSerialize("{}", true)]
	public p_motion_info[] motions;
	public System.Int32 icon;
	public System.Int32 level;
	public System.Int32 praised;
	public System.Int32 team_id;
	public System.Int64 corps_id;
	public System.Int32 honor;
	public System.Int32 add_life_speed;
	public degree_list[] hero_degrees;
	[global::졶.NORVINOSerialize(0, false)]
	public System.Int32 vip_level;
	[global::졶.NORVINOSerialize(0, false)]
	public System.Int32 head_frame_id;
	[global::졶.NORVINOSerialize(0, false)]
	public System.Int32 herobroad_cast_id;
	public p_fight_skill_cd[] skill_cd_list;
	public System.Single power;	// 战力
	public System.Single contribute;
}
