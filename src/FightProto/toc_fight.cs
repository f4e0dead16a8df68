/*
 * Decodes fight messages from a BinaryReader and encodes fight requests into a BinaryWriter, with
 * one class per message carrying a numeric Id and the Typ and Key strings. Each toc_ class's Load
 * reads fields strictly in wire order, reads every array as a UInt16 count followed by that many
 * elements, and finishes by reading sid as a UInt32. Classes derived from toc_fight_base also read
 * from and msgId just before sid. Each tos_ class's Save writes its fields and then sid. Several
 * request and reply classes for the same action reuse one Id, and the p_ and other plain classes
 * only hold decoded values.
 */
using UnityEngine;
using System.IO;

// AI行动
class toc_fight_ai_action : toc_base
{
	public int from;              // 怪物对象的ID
	public int action;            // 怪物行动枚举
	public Vector3 pos;           // 行动的坐标

	/// <summary>
	/// Every class in this file returns fight for Typ, and Key names the action, so a request and
	/// reply class for one action return the same Key.
	/// </summary>
	public override string Typ{get{return "fight";}}                              // 列名
	public override string Key{get{return "ai_action";}}                          // 方法名
	public override string Name {get{return "toc_fight_ai_action";}}              // 名字
	/// <summary>
	/// Ids differ between actions, but a tos_ and toc_ class for the same action reuse one value,
	/// as with 262258 for select_hero, so the Id alone does not pick the class for a direction.
	/// </summary>
	public override int Id {get{return 262238;}}                                  // 协议号

   	/// <summary>
   	/// Reads two Int32 values, then three Singles as pos, then sid. The position takes 12 bytes, so
   	/// the whole body is 4 + 4 + 12 + 4 = 24 bytes.
   	/// </summary>
   	public override void Load(BinaryReader br)
	{
           from = br.ReadInt32();
           action = br.ReadInt32();
           // The components are filled on a local Vector3, and pos is assigned only after all
           // three Singles have been read.
           Vector3 tmp2 = new Vector3();
           tmp2.x = br.ReadSingle();
           tmp2.y = br.ReadSingle();
           tmp2.z = br.ReadSingle();
           
           pos = tmp2;
           // sid is the last field of every message in this file and is read only after all
           // payload fields, so it lands on the right bytes only if every earlier read matched the
           // sender.
           sid = br.ReadUInt32();
	}
}

// AI技能
class toc_fight_ai_skill : toc_base
{
	public int from;                // 怪物对象的ID
	public int skill;               // 使用的技能的ID
	public float[][] targets;       // 受击对象

	public override string Typ{get{return "fight";}}                            // 列名
	public override string Key{get{return "ai_skill";}}                         // 方法名
	public override string Name {get{return "toc_fight_ai_skill";}}             // 名字
	public override int Id {get{return 262245;}}                                // 协议号

   	/// <summary>
   	/// targets is jagged: an outer UInt16 count, then for each entry its own UInt16 count and that
   	/// many Singles, so entries may differ in length. For example, an outer count of 2 with inner
   	/// counts 3 and 1 gives targets[0].Length 3 and targets[1].Length 1, and the body is 4 + 4 + 2
   	/// + (2 + 12) + (2 + 4) + 4 = 34 bytes.
   	/// </summary>
   	public override void Load(BinaryReader br)
	{
           from = br.ReadInt32();
           skill = br.ReadInt32();
           // A count of 0 produces an empty array, not null, so after Load callers can loop over
           // targets without a null check.
           int length7 = br.ReadUInt16();
           float[][] tmp17 = new float[length7][];
           for(int i8 = 0; i8 < length7; i8++)
           {
              int length9 = br.ReadUInt16();
              float[] tmp19 = new float[length9];
              for(int j9 = 0; j9 < length9; j9++)
              {
                 tmp19[j9] = br.ReadSingle();
              }
              tmp17[i8] = tmp19;
           }
           
           targets = tmp17;
           sid = br.ReadUInt32();
	}
}

// 获取营地信息
class p_dota_camp_info
{
	public int camp;                // 阵营
	public int boss_buff_level;     // BOSS累计的 BUFF等级
	public int boss_revive_time;    // BOSS复活时间
	public int boss_revive_date;    // BOSS复活日期
}

class toc_fight_dota_camp_info : toc_base
{
	public p_dota_camp_info[] infos; 

	public override string Typ{get{return "fight";}}                            // 列名
	public override string Key{get{return "dota_camp_info";}}                   // 方法名
	public override string Name {get{return "toc_fight_dota_camp_info";}}       // 名字
	public override int Id {get{return 262246;}}                                // 协议号

   	/// <summary>
   	/// Each camp entry is a fixed 16 bytes of four Int32 values read in field order. With 2 camps
   	/// the body is 2 + 32 + 4 = 38 bytes including the count and sid.
   	/// </summary>
   	public override void Load(BinaryReader br)
	{
           int length7 = br.ReadUInt16();
           p_dota_camp_info[] tmp17 = new p_dota_camp_info[length7];
           for(int i8 = 0; i8 < length7; i8++)
           {
              p_dota_camp_info tmp12 = new p_dota_camp_info();
              tmp12.camp = br.ReadInt32();
              tmp12.boss_buff_level = br.ReadInt32();
              tmp12.boss_revive_time = br.ReadInt32();
              tmp12.boss_revive_date = br.ReadInt32();
              
              tmp17[i8] = tmp12;
           }
           
           infos = tmp17;
           sid = br.ReadUInt32();
	}
}

// 怪王能量图
class toc_fight_energy : toc_base
{
	public p_king_score[] list; 

	public override string Typ{get{return "fight";}}                            // 列名
	public override string Key{get{return "energy";}}                           // 方法名
	public override string Name {get{return "toc_fight_energy";}}               // 名字
	public override int Id {get{return 262248;}}                                // 协议号

   	/// <summary>
   	/// Each p_king_score entry takes actor_id and then score as Int32 values, 8 bytes per entry,
   	/// and this order has to match the sender.
   	/// </summary>
   	public override void Load(BinaryReader br)
	{
           int length7 = br.ReadUInt16();
           p_king_score[] tmp15 = new p_king_score[length7];
           for(int i8 = 0; i8 < length7; i8++)
           {
              p_king_score tmp10 = new p_king_score();
              tmp10.actor_id = br.ReadInt32();
              tmp10.score = br.ReadInt32();
              
              tmp15[i8] = tmp10;
           }
           
           list = tmp15;
           sid = br.ReadUInt32();
	}
}

// 战场最佳战绩
public class p_round_best
{
	public string title;		 // 标题 
 	public string name;		     // 名字
     	public int score;		     // 分数
}

class toc_fight_round_best : toc_base
{
	public p_round_best[] round_bests; 

	public override string Typ{get{return "fight";}}                            // 列名
	public override string Key{get{return "round_best";}}                       // 方法名
	public override string Name {get{return "toc_fight_round_best";}}           // 名字
	public override int Id {get{return 262249;}}                                // 协议号

   	/// <summary>
   	/// title and name go through LoadString, whose byte length varies with the text, so entries
   	/// cannot be reached by a fixed offset. Each title, name, score triple must be read in sequence
   	/// before the next begins.
   	/// </summary>
   	public override void Load(BinaryReader br)
	{
           int length7 = br.ReadUInt16();
           p_round_best[] tmp16 = new p_round_best[length7];
           for(int i8 = 0; i8 < length7; i8++)
           {
              p_round_best tmp11 = new p_round_best();
              tmp11.title = LoadString(br);
              tmp11.name = LoadString(br);
              tmp11.score = br.ReadInt32();
              
              tmp16[i8] = tmp11;
           }
           
           round_bests = tmp16;
           sid = br.ReadUInt32();
	}
}

// 选人列表
class toc_fight_role_select_list : toc_base
{
	public int[] list; 

	public override string Typ{get{return "fight";}}                            // 列名
	public override string Key{get{return "role_select_list";}}                 // 方法名
	public override string Name {get{return "toc_fight_role_select_list";}}     // 名字
	public override int Id {get{return 262253;}}                                // 协议号

   	/// <summary>
   	/// The list is a UInt16 count followed by that many Int32 ids. A count of 3 uses 2 + 12 bytes
   	/// before sid.
   	/// </summary>
   	public override void Load(BinaryReader br)
	{
           int length7 = br.ReadUInt16();
           int[] tmp15 = new int[length7];
           for(int i8 = 0; i8 < length7; i8++)
           {
              tmp15[i8] = br.ReadInt32();
           }
           
           list = tmp15;
           sid = br.ReadUInt32();
	}
}

// 战斗场景数据上报
class p_data_record
{
	/// <summary>
	/// Each record pairs a Single time value with a string, and both lists in toc_fight_record fill
	/// it in this order.
	/// </summary>
	public float pass_time; 
	public string data;
}
class toc_fight_record : toc_base
{
	public p_data_record[] scene_data_record;
	public p_data_record[][] broadcast_records; 

	public override string Typ{get{return "fight";}}                            // 列名
	public override string Key{get{return "record";}}                           // 方法名
	public override string Name {get{return "toc_fight_record";}}               // 名字
	public override int Id {get{return 262254;}}                                // 协议号

   	/// <summary>
   	/// Two sections follow each other with no separator: first a flat list into scene_data_record,
   	/// then a list of lists into broadcast_records, then sid. The second UInt16 count is read right
   	/// after the last record of the first list, so any change to the record layout shifts every
   	/// later read.
   	/// </summary>
   	public override void Load(BinaryReader br)
	{
           int length7 = br.ReadUInt16();
           p_data_record[] tmp15 = new p_data_record[length7];
           for(int i8 = 0; i8 < length7; i8++)
           {
              p_data_record tmp10 = new p_data_record();
              tmp10.pass_time = br.ReadSingle();
              tmp10.data = LoadString(br);
              
              tmp15[i8] = tmp10;
           }
           
           scene_data_record = tmp15;
        int length16 = br.ReadUInt16();
        p_data_record[][] tmp26 = new p_data_record[length16][];
        for (int i17 = 0; i17 < length16; i17++)
        {
            // Each inner list has its own count, so broadcast_records[i] can be empty while other
            // entries are not.
            int length18 = br.ReadUInt16();
            p_data_record[] tmp28 = new p_data_record[length18];
            for (int j18 = 0; j18 < length18; j18++)
            {
                p_data_record tmp21 = new p_data_record();
                tmp21.pass_time = br.ReadSingle();
                tmp21.data = LoadString(br);

                tmp28[j18] = tmp21;
            }
            tmp26[i17] = tmp28;

        }
        broadcast_records = tmp26;
        sid = br.ReadUInt32();
	}
}

// 选择BUFF
class toc_fight_select_buff : toc_base
{
	public int[] buff_list; 

	public override string Typ{get{return "fight";}}                            // 列名
	public override string Key{get{return "select_buff";}}                      // 方法名
	public override string Name {get{return "toc_fight_select_buff";}}          // 名字
	public override int Id {get{return 262256;}}                                // 协议号

   	/// <summary>
   	/// Same layout as the role select list: a UInt16 count, that many Int32 ids, then sid.
   	/// </summary>
   	public override void Load(BinaryReader br)
	{
           int length7 = br.ReadUInt16();
           int[] tmp15 = new int[length7];
           for(int i8 = 0; i8 < length7; i8++)
           {
              tmp15[i8] = br.ReadInt32();
           }
           
           buff_list = tmp15;
           sid = br.ReadUInt32();
	}
}

// 客户端对战场上的英雄怪物发出作用目标指令
class tos_fight_select_hero : tos_base
{
	public int hero_id;

	public override string Typ{get{return "fight";}}                            // 列名
	public override string Key{get{return "select_hero";}}                      // 方法名
	public override string Name {get{return "tos_fight_select_hero";}}          // 名字
	public override int Id {get{return 262258;}}                                // 协议号

   	/// <summary>
   	/// Writes hero_id as a 4-byte Int32 and then sid. The reply with the same Id also starts with
   	/// hero_id but adds from and msgId before sid.
   	/// </summary>
   	public override void Save(BinaryWriter bw)
	{
		bw.Write(hero_id);
		bw.Write(sid);
	}
}

// 客户端对战场上的英雄怪物发出作用目标指令
class toc_fight_select_hero : toc_fight_base
{
	public int hero_id;

	public override string Typ{get{return "fight";}}                            // 列名
	public override string Key{get{return "select_hero";}}                      // 方法名
	public override string Name {get{return "toc_fight_select_hero";}}          // 名字
	public override int Id {get{return 262258;}}                                // 协议号

   	/// <summary>
   	/// from and msgId are set here even though this class does not declare them. They are read
   	/// after the message's own payload and before sid, so this reply takes 16 bytes: hero_id, from,
   	/// msgId, sid.
   	/// </summary>
   	public override void Load(BinaryReader br)
	{
		hero_id = br.ReadInt32();
        from = br.ReadInt32();        
        msgId = br.ReadUInt32();
		sid = br.ReadUInt32();
		}
}

/// <summary>
/// Request sharing Id 262259 with toc_fight_change_hero. Save writes hero_id as an Int32 and then
/// sid.
/// </summary>
class tos_fight_change_hero : tos_base
{
	public int hero_id;

	public override string Typ{get{return "fight";}}                            // 列名
	public override string Key{get{return "change_hero";}}                       // 方法名
	public override string Name {get{return "tos_fight_change_hero";}}          // 名字
	public override int Id {get{return 262259;}}                                // 协议号

   	public override void Save(BinaryWriter bw)
	{
		bw.Write(hero_id);
		bw.Write(sid);
	}
}

/// <summary>
/// Decoded with the same 16-byte layout as the select_hero reply: hero_id, from, msgId, sid.
/// </summary>
class toc_fight_change_hero : toc_fight_base
{
	public int hero_id;

	public override string Typ{get{return "fight";}}                            // 列名
	public override string Key{get{return "change_hero";}}                      // 方法名
	public override string Name {get{return "toc_fight_change_hero";}}          // 名字
	public override int Id {get{return 262259;}}                                // 协议号

   	public override void Load(BinaryReader br)
	{
		hero_id = br.ReadInt32();
        from = br.ReadInt32();        
        msgId = br.ReadUInt32();
		sid = br.ReadUInt32();
		}
}

// 给场景推送音效
class tos_fight_scene_sound : tos_base
{
	public int group_id; // 音效组ID

	public override string Typ{get{return "fight";}}                            // 列名
	public override string Key{get{return "scene_sound";}}                      // 方法名
	public override string Name {get{return "tos_fight_scene_sound";}}          // 名字
	public override int Id {get{return 262260;}}                                // 协议号

   	/// <summary>
   	/// The request carries a group id and the reply carries a sound id. In both directions that
   	/// value is the first Int32 of the message.
   	/// </summary>
   	public override void Save(BinaryWriter bw)
	{
		bw.Write(group_id);
		bw.Write(sid);
	}
}

class toc_fight_scene_sound : toc_fight_base
{
	public int sound_id; // 音效ID

	public override string Typ{get{return "fight";}}                            // 列名
	public override string Key{get{return "scene_sound";}}                      // 方法名
	public override string Name {get{return "toc_fight_scene_sound";}}          // 名字
	public override int Id {get{return 262260;}}                                // 协议号

   	/// <summary>
   	/// Reads sound_id, then from and msgId, then sid, which is 16 bytes in all.
   	/// </summary>
   	public override void Load(BinaryReader br)
	{
		sound_id = br.ReadInt32();
        from = br.ReadInt32();        
        msgId = br.ReadUInt32();
		sid = br.ReadUInt32();
		}
}

// 数据上报
class p_data_contribute
{
	public int id;               // 编号
	public float value;          // 数值
	[global::졶.NORVINOSerialize("", false)]public string msg;         // 描述
}
/// <summary>
/// Encodes a list of p_data_contribute entries. toc_fight_contribute decodes the same per-entry
/// layout and then adds from and msgId.
/// </summary>
class tos_fight_contribute : tos_base
{
	public p_data_contribute[] list;    // 贡献列表 

	public override string Typ{get{return "fight";}}                            // 列名
	public override string Key{get{return "contribute";}}                       // 方法名
	public override string Name {get{return "tos_fight_contribute";}}          // 名字
	public override int Id {get{return 262261;}}                                // 协议号

   	/// <summary>
   	/// Save uses Assert to check that list and each element are non-null and that the count is at
   	/// most 32767 before writing. The count is written as a ushort, and each entry as an Int32 id,
   	/// a Single value and then msg through SaveString.
   	/// </summary>
   	public override void Save(BinaryWriter bw)
	{
		p_data_contribute[] ary1 = list;
		Assert(ary1 != null, "null value: this.list");
		// Lengths held to 0 through 32767 here always fit the ushort cast on the next line without
		// wrapping.
		Assert(ary1.Length <= 32767,"this.list length out of range:", ary1.Length);
		bw.Write((ushort)ary1.Length);
		for(int idx2 = 0; idx2 < ary1.Length; idx2++)
		{
			p_data_contribute val3 = ary1[idx2];
			Assert(val3 != null, "null value: ary1[idx2]");
			bw.Write(val3.id);
			bw.Write(val3.value);
			SaveString(bw, val3.msg);
		}
		bw.Write(sid);
	}
}

// 上报改变
class toc_fight_contribute : toc_fight_base
{
	public p_data_contribute[] list;    // 贡献列表 

	public override string Typ{get{return "fight";}}                            // 列名
	public override string Key{get{return "contribute";}}                       // 方法名
	public override string Name {get{return "toc_fight_contribute";}}          // 名字
	public override int Id {get{return 262261;}}                                // 协议号

   	/// <summary>
   	/// Reads entries in the order Save writes them, then from, msgId and sid. A decoded list of
   	/// zero entries comes back as an empty array.
   	/// </summary>
   	public override void Load(BinaryReader br)
	{
           int length10 = br.ReadUInt16();
           p_data_contribute[] tmp20 = new p_data_contribute[length10];
           for(int i11 = 0; i11 < length10; i11++)
           {
              p_data_contribute tmp15 = new p_data_contribute();
              tmp15.id = br.ReadInt32();
              tmp15.value = br.ReadSingle();
              tmp15.msg = LoadString(br);
              
              tmp20[i11] = tmp15;
           }
           
           list = tmp20;
		 	from = br.ReadInt32();        
		msgId = br.ReadUInt32();
		sid = br.ReadUInt32();
		}
}

// 更新地图目标点的信息
class target_camp_data
{
	public int camp;           // 阵营{ 1 攻方, 2 防方}
 	public int num;            // 人数
 	public int[] actor_list;   // 角色列表
 	public float point;        // 点数
 	public float progress;     // 升级进度
}

class toc_fight_update_target : toc_base
{
	public int target_id;                      // 目标
	public float control_time;                 // 角色进入等待时间
	public float overtime;
	public float unlock_cd;                    // 解锁
	public float occupy_cd;                    // 占领
	public target_camp_data[] camp_list;
	public float remain_time;                  // 胜利判定
	public float max_occupy_rate;

	public override string Typ{get{return "fight";}}                            // 列名
	public override string Key{get{return "update_target";}}                    // 方法名
	public override string Name {get{return "toc_fight_update_target";}}        // 名字
	public override int Id {get{return 262262;}}                                // 协议号

   	/// <summary>
   	/// Reads five fixed fields (Int32 target_id and four Singles), then the camp list, then two
   	/// trailing Singles and sid. The trailing fields sit after a variable-length list, so they can
   	/// only be reached by reading every camp in full.
   	/// </summary>
   	public override void Load(BinaryReader br)
	{
           target_id = br.ReadInt32();
           control_time = br.ReadSingle();
           overtime = br.ReadSingle();
           unlock_cd = br.ReadSingle();
           occupy_cd = br.ReadSingle();
           int length6 = br.ReadUInt16();
           target_camp_data[] tmp16 = new target_camp_data[length6];
           for(int i7 = 0; i7 < length6; i7++)
           {
              target_camp_data tmp11 = new target_camp_data();
              tmp11.camp = br.ReadInt32();
              tmp11.num = br.ReadInt32();
              // Each camp nests its own UInt16-counted actor_list between num and point. A camp
              // with 2 actors takes 4 + 4 + 2 + 8 + 4 + 4 = 26 bytes.
              int length8 = br.ReadUInt16();
              int[] tmp12 = new int[length8];
              for(int i9 = 0; i9 < length8; i9++)
              {
                 tmp12[i9] = br.ReadInt32();
              }
              tmp11.actor_list = tmp12;
              tmp11.point = br.ReadSingle();
              tmp11.progress = br.ReadSingle();
              
              tmp16[i7] = tmp11;
           }
           
           camp_list = tmp16;
           remain_time = br.ReadSingle();
           max_occupy_rate = br.ReadSingle();
           sid = br.ReadUInt32();
	}
}

// 加经验
class tos_fight_add_power : tos_base
{
	public int power;

	public override string Typ{get{return "fight";}}                            // 列名
	public override string Key{get{return "add_power";}}                        // 方法名
	public override string Name {get{return "tos_fight_add_power";}}            // 名字
	public override int Id {get{return 262263;}}                                // 协议号
	
	/// <summary>
	/// Sends power as an Int32. toc_fight_set_power has its own Id and reads its power as a Single,
	/// so the two messages do not share a wire type for this value.
	/// </summary>
	public override void Save(BinaryWriter bw)
	{
		bw.Write(power);
		bw.Write(sid);
	}
}

class toc_fight_set_power : toc_fight_base
{
	public float power;

	public override string Typ{get{return "fight";}}                            // 列名
	public override string Key{get{return "set_power";}}                        // 方法名
	public override string Name {get{return "toc_fight_set_power";}}            // 名字
	public override int Id {get{return 262264;}}                                // 协议号

   	/// <summary>
   	/// Reads power as a Single, then from, msgId and sid, which is 16 bytes in all.
   	/// </summary>
   	public override void Load(BinaryReader br)
	{
		power = br.ReadSingle();
		from = br.ReadInt32();        
        msgId = br.ReadUInt32();
		sid = br.ReadUInt32();
		}
}

// ; client => server
class tos_fight_room_revive : tos_base
{
	public override string Typ{get{return "fight";}}                            // 列名
	public override string Key{get{return "room_revive";}}                      // 方法名
	public override string Name {get{return "tos_fight_room_revive";}}          // 名字
	public override int Id {get{return 262265;}}                                // 协议号
	
	/// <summary>
	/// The body is sid alone, since the request has no payload fields.
	/// </summary>
	public override void Save(BinaryWriter bw)
	{
		bw.Write(sid);
	}
}

// 英雄复活
class toc_fight_revive : toc_base
{
	public int actor;           // 复活的实例ID
	public float[] pos;         // 复活的坐标
	public int helper_id;       // 支援召唤师ID

	public override string Typ{get{return "fight";}}                            // 列名
	public override string Key{get{return "revive";}}                           // 方法名
	public override string Name {get{return "toc_fight_revive";}}               // 名字
	public override int Id {get{return 262266;}}                                // 协议号

   	/// <summary>
   	/// pos is a UInt16-counted Single array rather than a fixed Vector3, so its length comes from
   	/// the stream and may differ from three. helper_id follows the array and is read only after all
   	/// coordinates.
   	/// </summary>
   	public override void Load(BinaryReader br)
	{
           actor = br.ReadInt32();
           int length7 = br.ReadUInt16();
           float[] tmp17 = new float[length7];
           for(int i8 = 0; i8 < length7; i8++)
           {
              tmp17[i8] = br.ReadSingle();
           }
           
           pos = tmp17;
           helper_id = br.ReadInt32();
           sid = br.ReadUInt32();
	}
}

// 战斗结算
class tos_fight_battle_settle : tos_base
{
	public override string Typ{get{return "fight";}}                            // 列名
	public override string Key{get{return "battle_settle";}}                    // 方法名
	public override string Name {get{return "tos_fight_battle_settle";}}        // 名字
	public override int Id {get{return 262267;}}                                // 协议号
	
	/// <summary>
	/// Only sid is written. The reply toc_fight_battle_settle reuses Id 262267.
	/// </summary>
	public override void Save(BinaryWriter bw)
	{
		bw.Write(sid);
	}
}

// 战斗结算
namespace FightProto
{
	/// <summary>
	/// One settle row per actor: two Int32 ids followed by two Singles, 16 bytes each on the wire,
	/// filled in field order by toc_fight_battle_settle.Load.
	/// </summary>
	class p_actor_settle 
	{
		public int actor_id;
		public int hero_id;
		public float score;
		public float revive_time;
	}
};

class toc_fight_battle_settle : toc_base
{
	public int actor;               // 最佳声望的英雄
	public FightProto.p_actor_settle[] actor_info;    // 各个英雄的信息
	public int murder;              // 击杀英雄
	public int target_kill;         // 目标击杀数
	public float target_time;       // 目标占领时间
	public float damage_sum;        // 总造成伤害
	public float cure_sum;          // 受到的治疗量
	public int dead_sum;            // 死亡次数

	public int hero_param_1;        // 击杀英雄之星
	public int hero_param_2;        // 目标击杀数
	public int hero_param_3;        // 目标占领时间
	public int hero_param_4;        // 总伤害
	public int hero_param_5;        // 总治疗量
	public int hero_param_6;        // 死亡次数

	public int murder_rank;         // 击杀英雄
	public int target_kill_rank;    // 目标击杀数
	public int target_time_rank;    // 目标占领时间
	public int damage_sum_rank;     // 总伤害
	public int cure_sum_rank;       // 总治疗量
	public int dead_sum_rank;       // 死亡次数

	public override string Typ{get{return "fight";}}                            // 列名
	public override string Key{get{return "battle_settle";}}                    // 方法名
	public override string Name {get{return "toc_fight_battle_settle";}}        // 名字
	public override int Id {get{return 262267;}}                                // 协议号

   	/// <summary>
   	/// Reads actor, the UInt16-counted actor_info rows, then 18 fixed values in field order (six
   	/// totals, six hero_param values, six rank values) and finally sid. Three of the totals,
   	/// target_time, damage_sum and cure_sum, are Singles and the rest are Int32, so each read must
   	/// keep its type or every later field shifts. With 2 rows the body is 4 + 2 + 32 + 72 + 4 = 114
   	/// bytes.
   	/// </summary>
   	public override void Load(BinaryReader br)
	{
           actor = br.ReadInt32();
           int length8 = br.ReadUInt16();
           FightProto.p_actor_settle[] tmp3 = new FightProto.p_actor_settle[length8];
           for(int i9 = 0; i9 < length8; i9++)
           {
              FightProto.p_actor_settle tmp1 = new FightProto.p_actor_settle();
              tmp1.actor_id = br.ReadInt32();
              tmp1.hero_id = br.ReadInt32();
              tmp1.score = br.ReadSingle();
              tmp1.revive_time = br.ReadSingle();
              
              tmp3[i9] = tmp1;
           }
           
           actor_info = tmp3;
           // These six totals are read before the hero_param and rank groups. Each group follows
           // the same order of kills, target kills, target time, damage, cure and deaths.
           murder = br.ReadInt32();
           target_kill = br.ReadInt32();
           target_time = br.ReadSingle();
           damage_sum = br.ReadSingle();
           cure_sum = br.ReadSingle();
           dead_sum = br.ReadInt32();
           hero_param_1 = br.ReadInt32();
           hero_param_2 = br.ReadInt32();
           hero_param_3 = br.ReadInt32();
           hero_param_4 = br.ReadInt32();
           hero_param_5 = br.ReadInt32();
           hero_param_6 = br.ReadInt32();
           murder_rank = br.ReadInt32();
           target_kill_rank = br.ReadInt32();
           target_time_rank = br.ReadInt32();
           damage_sum_rank = br.ReadInt32();
           cure_sum_rank = br.ReadInt32();
           dead_sum_rank = br.ReadInt32();
           sid = br.ReadUInt32();
	}
}

namespace FightProto
{
	/// <summary>
	/// Holds 38 numbered stat values, seven param values and a desc string. Nine of the stat fields
	/// (3, 7, 9, 11, 13, 15, 16, 19 and 34) are float and the others are int, so code that fills
	/// them must read the matching type for each.
	/// </summary>
	class fight_stat_info 
	{
		public int stat_1;
		public int stat_2;
		public float stat_3;
		public int stat_4;
		public int stat_5;
		public int stat_6;
		public float stat_7;
		public int stat_8;
		public float stat_9;
		public int stat_10;
		public float stat_11;
		public int stat_12;
		public float stat_13;
		public int stat_14;
		public float stat_15;
		public float stat_16;
		public int stat_17;
		public int stat_18;
		public float stat_19;
		public int stat_20;
		public int stat_21;
		public int stat_22;
		public int stat_23;
		public int stat_24;
		public int stat_25;
		public int stat_26;
		public int stat_27;
		public int stat_28;
		public int stat_29;
		public int stat_30;
		public int stat_31;
		public int stat_32;
		public int stat_33;
		public float stat_34;
		public int stat_35;
		public int stat_36;
		public int stat_37;
		public int stat_38;
		public int param_1;
		public int param_2;
		public int param_3;
		public int param_4;
		public int param_5;
		public int param_6;
		public int param_7;
		public string desc;
	}
};

/// <summary>
/// Holds one actor id, a data_key string and two float values, data1 and data2.
/// </summary>
public class p_end_board_info
{
	public int actor;
	public string data_key;
	public float data1;
	public float data2;
}
