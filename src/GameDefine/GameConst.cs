/*
 * Defines fixed identifiers shared across the game as compile-time constants copied into the code
 * that uses them. These include mode keys, state and type codes, material, shader and
 * shader-property names, and resource and UI keys. Many are plain ints or strings that carry
 * meaning only by equality with the matching constant. Several distinct names share one value, for
 * example SKILL_BUFF_5 and SKILL_BUFF_PINK are both 5, so such a comparison cannot tell them
 * apart. The members from the button keys onward are public static fields instead. These include
 * the INVALID_POSITION sentinel and the BLEND_SHADERS list, which can be reassigned or, for the
 * list, changed in place at run time.
 */
using UnityEngine;
using System.Collections.Generic;

namespace GameDefine
{
    /// <summary>
    /// 常量
    /// </summary>
    public class GameConst
    {
        //游戏场景配置
        public const string MODE_GUIDE_LEVEL = "guide_level"; //新手教学关
        /// <summary>
        /// As string keys these differ by exact text, so "team_pvp", "team_pvp20" and "team_pvp40"
        /// are three separate modes, and a key with different case or spacing matches none of them.
        /// </summary>
        public const string MODE_SOLO = "solo"; //个人副本
        public const string MODE_KILLALL = "killall"; //原“生死战” 全面战场
        public const string MODE_TEAM_PVP20 = "team_pvp20"; //20人淘汰赛，
        public const string MODE_TEAM_PVP40 = "team_pvp40"; //40人淘汰赛
        public const string MODE_TEAM_PVP = "team_pvp"; //王者之战
        public const string MODE_EXPLODE = "explode"; //决战之巅 
        public const string MODE_SNIPE = "snipe"; //狙击突击
        public const string MODE_DAGGER = "dagger"; //无尽梦魇（匕）
        public const string MODE_GRENADE = "grenade"; //无尽梦魇（雷）
        public const string MODE_HANDGUN = "handgun"; //无尽梦魇（枪） 没有做
        public const string MODE_ZOMBIE = "zombie"; //移动求生
        public const string MODE_ZOMBIE_HERO = "zombie_hero"; //零号病毒
        public const string MODE_ZOMBIE_ULTIMATE = "zombie_ultimate"; //末日女神
        public const string MODE_KING_SOLO = "king_solo"; //圣诞纪元 btn_king_solo
        public const string MODE_KING_CAMP = "king_camp"; //圣诞纪元 btn_king_camp
        public const string MODE_GHOST = "ghost"; //幽灵行动   没有做
        public const string MODE_DAGGER_REVIVE = "dagger_revive"; //不坏匕首王   btn_dagger_revive  复活模式
        public const string MODE_EXPLODE_REVIVE = "explode_revive"; //炸弹不坏王  btn_explode_revive 复活模式

        //挑战模式
        public const string MODE_ERADICATE = "eradicate";//外星入侵x1
        public const string MODE_ERADICATE2 = "eradicate2"; //外星入侵x2 没有做
        public const string MODE_DEFEND = "defend";//僵尸攻城x1
        public const string MODE_DEFEND0 = "defend0";//老僵尸攻城x0.5
        public const string MODE_DEFEND2 = "defend2"; //僵尸攻城x2 没有做
        public const string MODE_HIDE = "hide";//红尘缉杀x1
        public const string MODE_ARENA = "arena";
        public const string MODE_SURVIVAL = "survival";
        public const string MODE_BIG_HEAD = "big_head";
        public const string MODE_WORLD_BOSS = "world_boss"; // 世界BOSS副本 没有做
        public const string MODE_BOSS4NEWER = "boss4newer"; // 新手圣诞BOSS副本
        public const string MODE_TEAM_HERO = "team_hero";
        public const string MODE_SUR_SNIPE = "sur_snipe"; // 千里之外
        public const string MODE_DOTA = "dota"; //混战之巅
        public const string MODE_CHALLENGE = "challenge";

        //角色工作状态
        public const int ROLE_STATE_IDLE = 1;//未工作状态
        /// <summary>
        /// Role states run from 1 to 3, while the client states below start at 0, so 0 is a valid
        /// client state but matches no role state.
        /// </summary>
        public const int ROLE_STATE_WORKING = 2; //工作状态
        public const int ROLE_STATE_DEAD = 3; //死亡状态（不放了）
        //客户端工作状态
        public const int CLIENT_STATE_IDLE = 0; //未工作状态
        public const int CLIENT_STATE_TRAINING = 1; //训练状态


        //角色非法移动最大距离
        public const float ROLE_MAX_ILLEGAL_MOVE = 6f;
        //角色数据上报距离
        public const float ROLE_REPORT_DISTANCE = 10f;
        //警车继续受击范围
        public const float HIT_CONTINUE_RANGE = 1f;
        //角色跳跃
        public const float ROLE_JUMP = 0.2f;
        //跳跃高度
        public const float JUMP_HEIGHT = 0.4f;
        //角色攻击间隔误差
        public const float ATTACK_INTERVAL_TOLERANCE = 1f;

        //武器绑点
        public const byte WEAPON_BIND_POINT_1 = 1;
        /// <summary>
        /// Declared as byte constants, so they can be assigned to byte fields without a cast.
        /// </summary>
        public const byte WEAPON_BIND_POINT_2 = 2;
        public const byte WEAPON_BIND_POINT_3= 3;
        public const byte WEAPON_BIND_POINT_4 = 4;
        public const byte WEAPON_BIND_POINT_5 = 5;



        //镜头视角
        public const int CAMERA_VIEW_1 = 1;
        public const int CAMERA_VIEW_2 = 2;
        public const int CAMERA_VIEW_3 = 3;

        //角色渲染层
        public const int ROLE_RENDER_LAYER =  66611;


        #region 武器广播类型
        /// <summary>
        /// Broadcast codes run consecutively from 1 to 8, with no 0.
        /// </summary>
        public const int WEAPON_BROADCAST_1 = 1;
        public const int WEAPON_BROADCAST_2 = 2;
        public const int WEAPON_BROADCAST_3 = 3;
        public const int WEAPON_BROADCAST_SKILL = 4;//技能
        public const int WEAPON_BROADCAST_TRANSFORM = 5;//变身
        public const int WEAPON_BROADCAST_TRANSFORM_SKILL = 6;//变身后使用技能
        public const int WEAPON_BROADCAST_7 = 7;
        public const int WEAPON_BROADCAST_8 = 8;
        #endregion

        //动作状态
        public const int ACTION_STATE_1 = 1;
        /// <summary>
        /// Action states run from 1 to 4, with no 0, while the soldier states below run from 0 to
        /// 3.
        /// </summary>
        public const int ACTION_STATE_2 = 2;
        public const int ACTION_STATE_3 = 3;
        public const int ACTION_STATE_4 = 4;

        //角色配置表
        public const int ROLE_CONFIG_TABLE = 1901;

        //雷神ActionID
        public const int ACTION_ID_THUNDER = 0;

        //怒火ActionID
        public const int ACTION_ID_RAGE = 1;

        //冲锋ActionID
        public const int ACTION_ID_CHARGE = 2;


        //死神ActionID
        public const int ACTION_ID_DEATH = 3;


        //光环ActionID
        public const int ACTION_ID_AURA = 4;

        //士兵状态
        public const int SOLDIER_STATE_0 = 0;
        public const int SOLDIER_STATE_1 = 1;
        public const int SOLDIER_STATE_2 = 2;
        public const int SOLDIER_STATE_3 = 3;
        #region 武器组件 
        /// <summary>
        /// An int code and a material name that share one region but are otherwise unrelated
        /// values.
        /// </summary>
        public const int WEAPON_COMPONENT = 1;
        public const string MAT_WEAPON_LP_SPEC = "mat_weapon_LP_Spec";
        #endregion

        #region Shader 材质
        /// <summary>
        /// Material names used as lookup strings; a lookup by name matches only identical text.
        /// </summary>
        public const string MAT_HALL_PLAYER = "mat_hall_player";
        public const string MAT_HALL_WEAPON = "mat_hall_weapon";
        public const string MAT_HALL_WEAPON_CRYSTAL = "mat_hall_weapon_crystal";
        public const string MAT_TUJIAN_WEAPON = "mat_tujian_weapon";
        public const string MAT_TUJIAN_WEAPON_CRYSTAL = "mat_tujian_weapon_crystal";
        public const string MAT_ALPHASET_ONESIDE = "mat_alphaset_oneside";
        public const string MAT_ASSIST_LINE = "mat_assistLine";
        #endregion
        #region 通用Shader
        /// <summary>
        /// Shader names as declared inside the shaders themselves; when such a name is passed to
        /// Shader.Find and no loaded shader declares it, the call returns null.
        /// </summary>
        public const string SHADER_UNITY_DIFFUSE = "FPS/Unity/Unity_Diffuse";
        public const string SHADER_TEXTURE_LIGHTMAP = "FPS/Texture_Lightmap";
        public const string SHADER_LIGHTPROBE_TEXTURE = "FPS/LightProbe_Texture";
        public const string SHADER_TEXTURE = "FPS/Texture";
        public const string SHADER_TRANSPARENT = "FPS/Transparent";
        public const string SHADER_TRANSPARENT_ALPHASET_ONESIDE = "FPS/Transparent_AlphaSet_OneSide";
        public const string SHADER_SKYBOX = "FPS/SkyBox";
        public const string SHADER_ADDITIVE = "FPS/Additive";
        public const string SHADER_ADDITIVE_TINTCOLOR = "FPS/Additive_TintColor";
        public const string SHADER_ALPHABLEND = "FPS/AlphaBlend";
        public const string SHADER_ALPHABLEND_TINTCOLOR = "FPS/AlphaBlend_TintColor";
        public const string SHADER_MULTIPLY = "FPS/Multiply";
        public const string SHADER_LIGHTPROBE_SPEC= "FPS/LightProbe_Spec";
        public const string SHADER_LIGHTPROBE_SPEC_FLOW = "FPS/LightProbe_Spec_Flow";
        /// <summary>
        /// Holds the same text as SHADER_LIGHTPROBE_SPEC_FLOW_TRANSPARENT on the next line, so both
        /// constants name one shader.
        /// </summary>
        public const string SHADER_LIGHTPROBE_SPEC_FLOW_TRANSPARENT_2 = "FPS/LightProbe_Spec_Flow_Transparent";
        public const string SHADER_LIGHTPROBE_SPEC_FLOW_TRANSPARENT = "FPS/LightProbe_Spec_Flow_Transparent";
        public const string SHADER_TEXTURE_BRIGHTNESS = "FPS/Texture_Brightness";
        /// <summary>
        /// Holds the same text as SHADER_TEXTURE, and SHADER_TRANSPARENT_ALPHASET_ONESIDE_2 below
        /// repeats SHADER_TRANSPARENT_ALPHASET_ONESIDE, so each pair names one shader.
        /// </summary>
        public const string SHADER_TEXTURE_2 = "FPS/Texture";
        public const string SHADER_TRANSPARENT_ALPHASET_ONESIDE_2 = "FPS/Transparent_AlphaSet_OneSide";
        public const string SHADER_TEXTURE_BANDING = "FPS/Texture_Banding";
        public const string SHADER_TEXTURE_BANDING_XRAY = "FPS/Texture_Banding_XRay";
        #endregion
        #region 玩家信息面板 血条Shader
        public const string SHADER_FRIEND_HP_TIP_ALPHA = "FPS/Texture_Color_FriendHpTip_Alpha";
        /// <summary>
        /// "UI/Default" is the name of Unity's built-in UI shader.
        /// </summary>
        public const string SHADER_UI_DEFAULT = "UI/Default";
        public const string SHADER_UI_SPRITE_ETC = "UI/SpriteETC";
        public const string SHADER_UI_SPRITE_GRAY_ETC = "UI/SpriteGrayETC";
        public const string SHADER_UI_SHANGUANG = "FPS/UI_ShanGuang";
        public const string SHADER_UI_SHANGUANG_ETC= "FPS/UI_ShanGuangETC";
        #endregion

        #region 角色信息面板几个属性
        /// <summary>
        /// ui描边颜色
        /// </summary>
        public const string PROP_OUTLINE_COLOR = "_OutlineColor"; 
        /// <summary>
        /// 文字色
        /// </summary>
        public const string PROP_COLOR = "_Color";
        /// <summary>
        /// 画面颜色
        /// </summary>
        public const string PROP_TINT_COLOR = "_TintColor"; 
        /// <summary>
        /// ui透明度控制
        /// </summary>
        public const string PROP_ALPHA = "_Alpha"; 
        /// <summary>
        /// flow路径
        /// </summary>
        public const string PROP_FLOW_TEX = "_FlowTex";
        /// <summary>
        /// flow颜色
        /// </summary>
        public const string PROP_FLOW_COLOR = "_FlowColor";
        /// <summary>
        /// flow的x方向
        /// </summary>
        public const string PROP_FLOW_DIR_X = "_FlowDir_X";

        /// <summary>
        /// flow的y方向
        /// </summary>
        public const string PROP_FLOW_DIR_Y = "_FlowDir_Y";

        /// <summary>
        /// flow的移动速度
        /// </summary>
        public const string PROP_FLOW_SPEED = "_FlowSpeed";

        /// <summary>
        /// 高光Spec亮度
        /// </summary>
        public const string PROP_SPEC_BRIGHTNESS = "_SpecBrightness";

        //光照材质属性
        public const string KEYWORD_LIGHTPROBE_ON = "LIGHTPROBE_ON";
        /// <summary>
        /// Forms a pair with KEYWORD_LIGHTPROBE_ON; both are plain keyword strings, so nothing here
        /// stops both from being enabled on one material at once.
        /// </summary>
        public const string KEYWORD_LIGHTPROBE_OFF = "LIGHTPROBE_OFF";
        #endregion


      
        #region 角色信息面板几个状态

        //主角身份1001为普通，1002为排名前50%，1003为排名后50%；
        //击杀boss身份200为击杀非因果之主，201击杀因果之主，202击杀星元核心,-1为初始状态
        /// <summary>
        /// 最强
        /// </summary>
        public const int RANK_BEST = 0;
        /// <summary>
        /// 前50%
        /// </summary>
        public const int RANK_TOP_HALF = 1;
        /// <summary>
        /// 后50%
        /// </summary>
        public const int RANK_BOTTOM_HALF = 2;
        /// <summary>
        /// Together with the three ranks above, these make consecutive codes 0 to 4.
        /// </summary>
        public const int RANK_STATE_3 = 3;
        public const int RANK_STATE_4 = 4;

        public const int IDENTITY_BASE = 100;
        public const int IDENTITY_NORMAL = 1001;
        public const int IDENTITY_TOP_HALF = 1002;
        public const int IDENTITY_BOTTOM_HALF = 1003;
        public const int BOSS_KILL_NORMAL = 200;
        public const int BOSS_KILL_MASTER = 201;
        public const int BOSS_KILL_CORE = 202;
        /// <summary>
        /// The no-kill state is -1 rather than 0, so a zero-initialized int does not read as this
        /// state, and the three kill results 200, 201 and 202 stay distinct from it.
        /// </summary>
        public const int BOSS_KILL_NONE = -1;

        //生命、攻击、射速
        public const int ATTR_LIFE = 0;
        /// <summary>
        /// The three attributes take consecutive values from 0, so they fit as indices into a
        /// three-element array.
        /// </summary>
        public const int ATTR_ATTACK = 1;
        public const int ATTR_FIRE_RATE = 2;

        //角色信息面板的属性和效果的倍率
        public const int ATTR_RATE = 100;

        //skin切换的ID
        public const int SKIN_SWITCH_ID = 806001;

        //技能buff的ID片翼翅膀
        public const int SKILL_BUFF_1 = 1;
        public const int SKILL_BUFF_2 = 2;
        public const int SKILL_BUFF_3 = 3;
        public const int SKILL_BUFF_4 = 4;
        public const int SKILL_BUFF_5 = 5;
        public const int SKILL_BUFF_BURST = 6;//爆裂
        /// <summary>
        /// Same value as SKILL_BUFF_5, so a buff code of 5 matches both names; SKILL_BUFF_BURST is
        /// 6.
        /// </summary>
        public const int SKILL_BUFF_PINK = 5;//粉红

        // 交通工具卡片ItemType
        public const string ITEM_TYPE_ADD_BUFF = "add_buff";
        /// <summary>
        /// Item type keys in lower case with underscores; the weapon-skin and gun subtype keys
        /// below are upper case, so the two groups never match each other by text.
        /// </summary>
        public const string ITEM_TYPE_USE_WEAPON = "use_weapon";
        public const string ITEM_TYPE_SCOUT = "scout";
        public const string ITEM_TYPE_REVIVE = "revive";
        public const string ITEM_TYPE_RUSH = "rush";
        public const string ITEM_TYPE_ACTIVE_SKILL = "active_skill";

        // Item Type of weapon skins, and weapon SubTypes the hall shows in their own model mode
        public const string ITEM_TYPE_WEAPON_SKIN = "WEAPON";
        /// <summary>
        /// "SNIPER" and "BACK" are upper case like ITEM_TYPE_WEAPON_SKIN's "WEAPON", while the item
        /// types after them return to lower case.
        /// </summary>
        public const string TYPE_GUN_SNIPER = "SNIPER";
        public const string TYPE_GUN_BACK = "BACK";
        public const string ITEM_TYPE_TRANSFORM = "transform";
        public const string ITEM_TYPE_WEAPON_EFFECT_FIRE = "weapon_effect_fire";//道具标签-枪火
        public const string ITEM_TYPE_WEAPON_EFFECT_FLOW = "weapon_effect_flow";//道具标签-流光
        public const string ITEM_TYPE_ACTOR_PROPS = "actor_props";//Actor 属性技能
        public const string ITEM_TYPE_ACTOR_SKILL = "actor_skill";//Actor 其他技能
        #endregion

        // 交通工具探测ID
        public const int DETECT_ID_0 = 0;
        public const int DETECT_ID_1 = 1;

        /// <summary>
        /// 副手武器每个ID（物理枪械ID - 2）
        /// </summary>
        public const int SECONDARY_WEAPON_ID = 800025;
        /// <summary>
        /// A step of 1000 beside the base ID 800025.
        /// </summary>
        public const int SECONDARY_WEAPON_STEP = 1000;

        /// <summary>
        /// 动作切换状态
        /// </summary>
        public const int ACTION_SWITCH_0 = 0;
        public const int ACTION_SWITCH_1 = 1;
        public const int ACTION_SWITCH_2 = 2;
        public const int ACTION_MODE_0 = 0;
        public const int ACTION_MODE_1 = 1;
        public const string ACTION_MOVE= "move";

        //角色机关枪技能相关难度系数
        public const int DIFFICULTY_DEFAULT = 1;
        /// <summary>
        /// DIFFICULTY_DEFAULT and DIFFICULTY_1 are both 1, so the default equals the first level.
        /// </summary>
        public const int DIFFICULTY_1 = 1;
        public const int DIFFICULTY_2 = 2;
        public const int DIFFICULTY_3 = 3;

        //角色默认站位
        public const int STANCE_STAND = 0;//站立
        /// <summary>
        /// Stances use 0 to 3; the AI standing codes further down reuse 0 to 2 for standing and
        /// moving left or right, so values from the two sets overlap.
        /// </summary>
        public const int STANCE_LEFT = 1;//左
        public const int STANCE_RIGHT = 2;//右
        public const int STANCE_CROUCH = 3;//蹲下

        //播放速率
        public const float PLAY_RATE_1 = 0.75f;
        public const float PLAY_RATE_2 = 0.2f;

        //角色状态
        public const int ROLE_STATUS_0= 0;
        public const int ROLE_STATUS_1 = 1;
        public const int ROLE_STATUS_2 = 2;

        //角色皮肤
        public const float ROLE_SKIN_SCALE = 1f;

        // Sniper scope: the scope picture's size and the size it grows to when it fills the
        // screen (the first-person camera is scaled by their ratio while zoomed).
        public const float SCOPE_SIZE = 640f;
        /// <summary>
        /// Full-screen size over picture size is 960 / 640 = 1.5.
        /// </summary>
        public const float SCOPE_FULLSCREEN_SIZE = 960f;


        #region AI行为树
        public const float AI_MAX_THINK_TIME = 1f;//最大推理时间，超过该时间跳转到下一个行为
        public const float AI_ALERT_ADVANCE = 0.13f; //行为预警给角色广播为500毫秒，客户端实际要快一些显示，确保RPC生效

        /// <summary>
        /// AI action names as exact strings; "move2target" contains a digit where the other names
        /// use underscore-separated words.
        /// </summary>
        public const string AI_USE_SKILL = "use_skill";
        public const string AI_ALERT_RECTANGLE = "alert_rectangle";
        public const string AI_ALERT_CIRCLE = "alert_circle";
        public const string AI_ATTACK = "attack";
        public const string AI_ALERT = "alert";
        public const string AI_JUMP = "jump";
        public const string AI_MOVE_FORWARD = "move_forward";
        public const string AI_MOVE_TO_TARGET = "move2target";
        public const string AI_DAMAGE_AREA = "damage_area";

        //角色默认站位
        public const int AI_STAND = 0;//站立
        public const int AI_MOVE_LEFT = 1;//向左移动
        public const int AI_MOVE_RIGHT = 2;//向右移动

        //角色战斗预警站位
        public const int AI_ALERT_NONE = 0;//未预警
        /// <summary>
        /// Alert codes run from 0, no alert, to 3, return to the unalerted pose, with two alert
        /// values in between.
        /// </summary>
        public const int AI_ALERT_1 = 1;//预警
        public const int AI_ALERT_2 = 2;//预警
        public const int AI_ALERT_RETURN = 3;//返回未预警的姿势

        public const float VICTORY_PLAY_SPEED = 1f;// 胜利站位播放速度，控制队友追逐的速度

        #endregion

        #region Prefab_Reference
        /// <summary>
        /// Prefab names are matched by exact text, so each must equal the asset's name.
        /// </summary>
        public const string PREFAB_ARM = "arm";
        public const string PREFAB_ARM_GIRL = "arm_girl";
        public const string PREFAB_ARM_SHENGHUAYOULING = "arm_shenghuayouling";
        public const string PREFAB_ARM_SISHEN = "arm_sishen";
        public const string PREFAB_ARM_QUEEN = "arm_queen";
        public const string PREFAB_AREA = "area";
        #endregion

        /// <summary>
        /// The 0 to 1 range, which RANGE_A through RANGE_D below repeat for each of their four
        /// sets.
        /// </summary>
        public const float VALUE_MIN = 0f;
        public const float VALUE_MAX = 1f;

        //碰撞箱标记
        public const int COLLIDER_FLAG_ON = 1;
        /// <summary>
        /// The on flag is 1 and the off flag is 0, so a zero-initialized int reads as off.
        /// </summary>
        public const int COLLIDER_FLAG_OFF = 0;

        //副手武器md点特效绑定
        public const float EFFECT_A1 = 0.1f;
        /// <summary>
        /// Sets A, B and C share the values 0.1, 0.2 and 0.3, while set D stops at 0.2.
        /// </summary>
        public const float EFFECT_A2 = 0.2f;
        public const float EFFECT_A3 = 0.3f;

        public const float EFFECT_B1 = 0.1f;
        public const float EFFECT_B2 = 0.2f;
        public const float EFFECT_B3 = 0.3f;

        public const float EFFECT_C1 = 0.1f;
        public const float EFFECT_C2 = 0.2f;
        public const float EFFECT_C3 = 0.3f;

        public const float EFFECT_D1 = 0.1f;
        public const float EFFECT_D2 = 0.2f;
        public const float RANGE_A_MIN = 0f;
        public const float RANGE_A_MAX = 1f;
        public const float RANGE_B_MIN = 0f;
        public const float RANGE_B_MAX = 1f;
        public const float RANGE_C_MIN = 0f;
        public const float RANGE_C_MAX = 1f;
        public const float RANGE_D_MIN = 0f;
        public const float RANGE_D_MAX = 1f;

        //第三人称摄像头移动
        public const string ZOMBIE_MODE_KEY = "zombie_mode";

        //开启生存模式
        public const string SURVIVAL_MODE_KEY = "survivalMode";

        #region 五星评价
        public const string FIVE_STARS_COMMENT_ADDRESS = "fiveStarsCommentAddress";


        #endregion

        #region 头像背景
        /// <summary>
        /// Each background set below is a group of string keys; the bubble, room and info-line sets
        /// each list purple, yellow and red in that order.
        /// </summary>
        public const string HEAD_NORMAL = "head_normal";
        public const string HEAD_SUPER = "head_super";
        public const string HEAD_LEGEND = "head_legend";
        #endregion

        #region 气泡背景
        public const string BUBBLE_PURPLE = "bubble_purple";
        public const string BUBBLE_YELLOW = "bubble_yellow";
        public const string BUBBLE_RED = "bubble_red";
        #endregion
        #region 房间背景
        public const string ROOM_PURPLE = "room_purple";
        public const string ROOM_YELLOW = "room_yellow";
        public const string ROOM_RED = "room_red";
        #endregion
        #region 信息背景线
        public const string INFO_PURPLE_LINE = "info_purple_line";
        public const string INFO_YELLOW_LINE = "info_yellow_line";
        public const string INFO_RED_LINE = "info_red_line";
        #endregion

        #region Matrix阵营名字
        /// <summary>
        /// Camp names in upper case; GEM_BASE, GEM_BOSS, GEM_OBJECT and NPC_INFO further down reuse
        /// these same strings.
        /// </summary>
        public const string CAMP_BOSS = "BOSS";
        public const string CAMP_OBJECT = "OBJECT";
        public const string CAMP_BASE = "BASE";
        #endregion

        #region 特效资源池基础数量
        public const int EFFECT_POOL_BASE_A = 5038;
        public const int EFFECT_POOL_BASE_B = 100;
        #endregion
        #region 击杀播报
        // 击杀显示次数阈值
        public const float KILL_SHOW_COUNT_THRESHOLD = 1f;
        // 击杀显示时长阈值 s
        public const int KILL_SHOW_TIME_THRESHOLD = 10;
        // 1击杀2大杀特杀3毁天灭地4无人能挡5横扫一切6不可思议7主宰比赛
        public const int KILL_STREAK_0 = 0;
        public const int KILL_STREAK_1 = 1;
        public const int KILL_STREAK_2 = 2;
        public const int KILL_STREAK_3 = 3;
        // 1无人之境2杯水车薪3依依不舍4意犹未尽5天人永隔
        public const int KILL_END_0 = 0;
        public const int KILL_END_1 = 1;
        public const int KILL_END_2 = 2;
        public const int KILL_END_3 = 3;
        public const int KILL_END_4 = 4;
        #endregion
        #region 伤害计算
        public const float DAMAGE_EPSILON = 0.0001f;
        public const int DAMAGE_MAX = 999;
        #endregion
        #region 图标插入类型
        /// <summary>
        /// Each constant's suffix equals its value; they are declared out of numeric order, and the
        /// values leave out 1, 8, 9 and 11 through 29.
        /// </summary>
        public const int ICON_INSERT_TYPE_0 = 0;
        public const int ICON_INSERT_TYPE_2 = 2;
        public const int ICON_INSERT_TYPE_5 = 5;
        public const int ICON_INSERT_TYPE_6 = 6;
        public const int ICON_INSERT_TYPE_3 = 3;
        public const int ICON_INSERT_TYPE_4 = 4;
        public const int ICON_INSERT_TYPE_10 = 10;
        public const int ICON_INSERT_TYPE_7 = 7;
        public const int ICON_INSERT_TYPE_30 = 30;
        #endregion

        #region 奖牌类型
        public const int MEDAL_TYPE_0 = 0;
        public const int MEDAL_TYPE_1 = 1;
        #endregion

        #region 倒计时白天黑夜时间
        /// <summary>
        /// Each string is its constant's name in lower case.
        /// </summary>
        public const string MATCH_WAIT_TIME_PVP = "match_wait_time_pvp";
        public const string MATCH_WAIT_TIME_RANK = "match_wait_time_rank";
        public const string MATCH_WAIT_TIME_STREET = "match_wait_time_street";
        #endregion

        #region 玩家战斗数据类型
        public const int BATTLE_DATA_0 = 0;
        public const int BATTLE_DATA_1 = 1;
        public const int BATTLE_DATA_2 = 2;
        public const int BATTLE_DATA_3 = 3;
        #endregion
        #region 排行榜类型
        public const int RANK_LIST_0 = 0;
        public const int RANK_LIST_1 = 1;
        #endregion

        #region Google+1
        public const string GOOGLE_PLAY_ID_1 = "YOUR_GOOGLE_PLAY_ID_1";
        public const string GOOGLE_PLAY_ID_2 = "YOUR_GOOGLE_PLAY_ID_2";
        public const string GOOGLE_PLAY_ID_3 = "YOUR_GOOGLE_PLAY_ID_3";
        #endregion

        #region 特定类型分享使用的类型
        /// <summary>
        /// Share keys are strings, while SHARE_TYPE_1 and SHARE_TYPE_2 are separate int codes.
        /// </summary>
        public const string SHARE_FB = "fb_share";
        public const string SHARE_PVP = "pvp_share";
        public const string SHARE_BATTLE = "battle_share";
        public const int SHARE_TYPE_1 = 1;
        public const int SHARE_TYPE_2 = 2;
        #endregion

        public const int DEFAULT_VALUE = 1;

        #region 대기방 UI 버튼타입
        /// <summary>
        /// From here on the members are public static fields, not consts. Static initializers set
        /// them before the class is first used, and any code can reassign them later.
        /// </summary>
        public static string BUTTON_EQUIP = "EQUIP";
        public static string BUTTON_ROLE = "ROLE";
        public static string BUTTON_MONEY = "MONEY";
        public static string BUTTON_EXP = "EXP";
        public static string BUTTON_CORPS = "CORPS";
        public static string BUTTON_MATERIAL = "MATERIAL";
        public static string BUTTON_ITEMS = "ITEMS";
        public static string BUTTON_RUNE = "RUNE";
        #endregion

        #region 술사 리소스 가져오기	
        public static int SORCERER_RESOURCE_1 = 5015;
        public static int SORCERER_RESOURCE_2 = 6001;
        public static int SORCERER_RESOURCE_3 = 6002;
        #endregion
        public static int OTHER_ID_1 = 413;
        public static int OTHER_ID_2 = 5000;
        public static int OTHER_ID_3 = 5101;

        #region 보석 정보
        public static string GEM_ROLE = "ROLE";
        /// <summary>
        /// Copies the const CAMP_BASE, so it starts as "BASE". Reassigning GEM_BASE later leaves
        /// CAMP_BASE unchanged, and GEM_BOSS and GEM_OBJECT follow the same pattern.
        /// </summary>
        public static string GEM_BASE = CAMP_BASE;
        public static string GEM_BOSS = CAMP_BOSS;
        public static string GEM_OBJECT = CAMP_OBJECT;
        #endregion 

        #region 정령 리소스 가져오기
        /// <summary>
        /// Resource keys in upper case without separators, so "SKILLWEAPON" would not match a key
        /// written as "SKILL_WEAPON".
        /// </summary>
        public static string RES_WEAPON1 = "WEAPON1";
        public static string RES_WEAPON2 = "WEAPON2";
        public static string RES_DAGGER = "DAGGER";
        public static string RES_GRENADE = "GRENADE";
        public static string RES_FLASHBOMB = "FLASHBOMB";
        public static string RES_BOM = "BOM";
        public static string RES_BULLET = "BULLET";
        public static string RES_ARMOR = "ARMOR";
        public static string RES_HELMET = "HELMET";
        public static string RES_BOOTS = "BOOTS";
        public static string RES_ACCESSORY = "ACCESSORY";
        public static string RES_SKILLWEAPON = "SKILLWEAPON";
        public static string RES_EXPERIENCECARD = "EXPERIENCECARD";
        public static string RES_RENAMECARD = "RENAMECARD";
        public static string RES_BUFFCARD = "BUFFCARD";
        #endregion

        #region NPC 정보
        /// <summary>
        /// Starts as "OBJECT", the same text as CAMP_OBJECT and GEM_OBJECT.
        /// </summary>
        public static string NPC_INFO = CAMP_OBJECT;
        #endregion

        #region 병합정보
        /// <summary>
        /// MERGE_RUNE's "RUNE" is the same text as BUTTON_RUNE above, so string comparison alone
        /// cannot tell them apart.
        /// </summary>
        public static string MERGE_MERGE = "MERGE";
        public static string MERGE_HERO = "HERO";
        public static string MERGE_RUNE = "RUNE";
        public static string MERGE_VOUNCH = "VOUNCH";
        #endregion

        // 새로운 reference 용도
        // 게임에 존재하지 않는 음역값 정의만
        public static Vector3 INVALID_POSITION = new Vector3(4399f, 4399f, 4399f);
        /// <summary>
        /// Adding it lifts a position by 0.1 on y, for example (1, 0, 1) becomes (1, 0.1, 1). Like
        /// INVALID_POSITION above, it is a mutable static field holding a struct, so readers get
        /// copies.
        /// </summary>
        public static Vector3 OFFSET_UP_SMALL = new Vector3(0, 0.1f, 0);

        #region 아이템 정보 타입
        public static string ITEM_INFO_ITEM = "item";
        public static string ITEM_INFO_WEAPON = "weapon";
        public static string ITEM_INFO_BOMB = "bomb";
        /// <summary>
        /// Reuses MODE_ZOMBIE, so the item info type reads "zombie", the same text as that mode
        /// key.
        /// </summary>
        public static string ITEM_INFO_ZOMBIE = MODE_ZOMBIE;
        #endregion

        /// <summary>
        /// The static initializer builds this list once from six const shader names. List.Contains
        /// compares strings exactly, so shaders such as SHADER_TRANSPARENT_ALPHASET_ONESIDE are not
        /// members. The list object is shared and mutable, so an Add or Remove anywhere changes it
        /// for every reader.
        /// </summary>
        public static List<string> BLEND_SHADERS = new List<string>
        {
            SHADER_ADDITIVE,
            SHADER_ADDITIVE_TINTCOLOR,
            SHADER_ALPHABLEND,
            SHADER_ALPHABLEND_TINTCOLOR,
            SHADER_MULTIPLY,
            SHADER_TRANSPARENT
        };
    }
}
