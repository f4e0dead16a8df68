/*
 * Holds the game's tunable numbers, Unity layer names, layer indices and layer masks in one class
 * whose members other code reads directly as GameConfig.X. Members declared const are fixed at
 * compile time and copied into the code that reads them. The public static fields start from their
 * initializers and can be overwritten while the game runs, and every later reader sees the new
 * value. The layer section works in two stages. Field initializers give each LAYER_ index and some
 * MASK_ values a default, and InitLayers then looks each LAYER_NAME_ string up through Unity's
 * LayerMask, falling back to a fixed index or mask when the result is negative.
 */
using UnityEngine;

namespace GameDefine
{
    /// <summary>
    /// 常量
    /// </summary>
    public class GameConfig
    {
        #region Need resource load file
        /// <summary>
        /// Like every const in this class, the value is baked into calling code at compile time, so
        /// changing it needs a rebuild of that code rather than a run-time assignment.
        /// </summary>
        public const float RESOURCE_LOAD_SIZE = 1000;



        /// <summary>
        /// 建筑最大血量倍数
        /// </summary>
        public const float BUILDING_MAX_HP_MULTIPLE = 100;
        #endregion

        #region 副本相关设置

        /// <summary>
        /// 怪物死亡时间
        /// </summary>
        public const float MONSTER_DEATH_TIME = 20f;

        /// <summary>
        /// 开场结束时间
        /// </summary>
        public const float OPENING_END_TIME = 0.2f;

        /// <summary>
        /// 关卡服务延迟启动时间
        /// </summary>
        public const float LEVEL_SERVICE_DELAY = 10f;

        #endregion
        
        #region Person设置
        /// <summary>
        /// 角色高
        /// </summary>
        public const float ROLE_HEIGHT = 170F;
        
        /// <summary>
        /// 角色UIHp宽度
        /// </summary>
        public const float ROLE_UI_HP_WIDTH = 1.7f;
        
        /// <summary>
        /// 玩家TargetWidth
        /// </summary>
        public const float PLAYER_TARGET_WIDTH = 2f;

        /// <summary>
        /// 怪物TargetWidth
        /// </summary>
        public const float MONSTER_TARGET_WIDTH = 2f;
        
        /// <summary>
        /// autotarget半径
        /// </summary>
        public const float AUTO_TARGET_RADIUS = 6f;
        
        
        /// <summary>
        /// 功能角色跳跃
        /// </summary>
        public const float FUNCTION_ROLE_JUMP = 20f;
        
        /// <summary>
        /// Has no summary of its own; at 80 it is four times FUNCTION_ROLE_JUMP's 20.
        /// </summary>
        public const float FUNCTION_ROLE_JUMP_2 = 80f;
        
        /// <summary>
        /// 角色跳跃
        /// </summary>
        public const float ROLE_JUMP = 0.3f;
        
        #region 角色武器
        /// <summary>
        /// 副手武器持续时间
        /// </summary>
        public const float SECONDARY_WEAPON_DURATION = 1f;
        
        /// <summary>
        /// 副手武器有效距离
        /// </summary>
        public const float SECONDARY_WEAPON_RANGE = 0.1f;
        #endregion
        
        //角色最大数量
        public const int ROLE_MAX_COUNT = 10;
        #endregion


        /// <summary>
        /// A reference-type static field with no initializer, so it holds null until some code
        /// assigns it, and any member access before then throws a NullReferenceException.
        /// </summary>
        public static ConfigGameSettingLine GAME_SETTING_LINE;

        #region EquipSetting
        /// <summary>
        /// No initializer allocates EQUIP_SETTINGS or SETTING_ARRAY, so both are null until
        /// assigned, and indexing them before that throws.
        /// </summary>
        public static int[] EQUIP_SETTINGS;
        /// <summary>
        /// The float settings in this region have no initializer, so each reads 0 until something
        /// writes it.
        /// </summary>
        public static float EQUIP_SETTING_VALUE;
        public static float SETTING_VALUE_1;
        public static float SETTING_VALUE_2;
        public static float SETTING_VALUE_3;
        public static float[] SETTING_ARRAY;
        public static float SETTING_VALUE_4;
        public static float SETTING_VALUE_5;
        public static float SETTING_VALUE_6;
        public static float SETTING_VALUE_7;
        #endregion

        /// <summary>
        /// Resolves layer indices and masks by name at run time. LayerMask.NameToLayer returns -1
        /// for a name the project does not define, so every index falls back to a fixed number when
        /// negative. For example, an undefined "MainPlayer" leaves LAYER_MAIN_PLAYER at 9. Each
        /// fallback mask is 1 shifted left by the same fallback index (1 &lt;&lt; 9 = 512, 1
        /// &lt;&lt; 20 = 1048576, 1 &lt;&lt; 26 = 67108864), so an index and mask that both fall
        /// back still point at the same layer.
        /// </summary>
        private static void InitLayers()
        {
            LAYER_MAIN_PLAYER = LayerMask.NameToLayer(LAYER_NAME_MAIN_PLAYER);
            LAYER_MAIN_PLAYER = LAYER_MAIN_PLAYER < 0 ? 9 : LAYER_MAIN_PLAYER;
            // A mask is swapped for its fallback only when GetMask's result is below zero; any
            // result of 0 or more is kept exactly as returned.
            MASK_MAIN_PLAYER = LayerMask.GetMask(new string[] { LAYER_NAME_MAIN_PLAYER });
            MASK_MAIN_PLAYER = MASK_MAIN_PLAYER < 0 ? 512 : MASK_MAIN_PLAYER;
            LAYER_MAIN_PLAYER_ENEMY = LayerMask.NameToLayer(LAYER_NAME_MAIN_PLAYER_ENEMY);
            LAYER_MAIN_PLAYER_ENEMY = LAYER_MAIN_PLAYER_ENEMY < 0 ? 20 : LAYER_MAIN_PLAYER_ENEMY;
            MASK_MAIN_PLAYER_ENEMY = LayerMask.GetMask(new string[] { LAYER_NAME_MAIN_PLAYER_ENEMY });
            MASK_MAIN_PLAYER_ENEMY = MASK_MAIN_PLAYER_ENEMY < 0 ? 1048576 : MASK_MAIN_PLAYER_ENEMY;
            LAYER_FRIEND = LayerMask.NameToLayer(LAYER_NAME_FRIEND);
            LAYER_FRIEND = LAYER_FRIEND < 0 ? 11 : LAYER_FRIEND;
            MASK_FRIEND = LayerMask.GetMask(new string[] { LAYER_NAME_FRIEND });
            MASK_FRIEND = MASK_FRIEND < 0 ? 2048 : MASK_FRIEND;
            LAYER_FRIEND_SHIELD = LayerMask.NameToLayer(LAYER_NAME_FRIEND_SHIELD);
            LAYER_FRIEND_SHIELD = LAYER_FRIEND_SHIELD < 0 ? 26 : LAYER_FRIEND_SHIELD;
            MASK_FRIEND_SHIELD = LayerMask.GetMask(new string[] { LAYER_NAME_FRIEND_SHIELD });
            MASK_FRIEND_SHIELD = MASK_FRIEND_SHIELD < 0 ? 67108864 : MASK_FRIEND_SHIELD;
            LAYER_ENEMY = LayerMask.NameToLayer(LAYER_NAME_ENEMY);
            LAYER_ENEMY = LAYER_ENEMY < 0 ? 13 : LAYER_ENEMY;
            MASK_ENEMY = LayerMask.GetMask(new string[] { LAYER_NAME_ENEMY });
            MASK_ENEMY = MASK_ENEMY < 0 ? 8192 : MASK_ENEMY;
            LAYER_ENEMY_SHIELD = LayerMask.NameToLayer(LAYER_NAME_ENEMY_SHIELD);
            LAYER_ENEMY_SHIELD = LAYER_ENEMY_SHIELD < 0 ? 29 : LAYER_ENEMY_SHIELD;
            MASK_ENEMY_SHIELD = LayerMask.GetMask(new string[] { LAYER_NAME_ENEMY_SHIELD });
            MASK_ENEMY_SHIELD = MASK_ENEMY_SHIELD < 0 ? 536870912 : MASK_ENEMY_SHIELD;
            LAYER_AUTO_TARGET = LayerMask.NameToLayer(LAYER_NAME_AUTO_TARGET);
            LAYER_AUTO_TARGET = LAYER_AUTO_TARGET < 0 ? 14 : LAYER_AUTO_TARGET;
            MASK_AUTO_TARGET = LayerMask.GetMask(new string[] { LAYER_NAME_AUTO_TARGET });
            MASK_AUTO_TARGET = MASK_AUTO_TARGET < 0 ? 16384 : MASK_AUTO_TARGET;
            LAYER_TARGET_CAR = LayerMask.NameToLayer(LAYER_NAME_TARGET_CAR);
            LAYER_TARGET_CAR = LAYER_TARGET_CAR < 0 ? 23 : LAYER_TARGET_CAR;
            MASK_TARGET_CAR = LayerMask.GetMask(new string[] { LAYER_NAME_TARGET_CAR });
            MASK_TARGET_CAR = MASK_TARGET_CAR < 0 ? 8388608 : MASK_TARGET_CAR;
            LAYER_ASSIST_SELECT_TARGET = LayerMask.NameToLayer(LAYER_NAME_ASSIST_SELECT_TARGET);
            LAYER_ASSIST_SELECT_TARGET = LAYER_ASSIST_SELECT_TARGET < 0 ? 28 : LAYER_ASSIST_SELECT_TARGET;
            MASK_ASSIST_SELECT_TARGET = LayerMask.GetMask(new string[] { LAYER_NAME_ASSIST_SELECT_TARGET });
            MASK_ASSIST_SELECT_TARGET = MASK_ASSIST_SELECT_TARGET < 0 ? 268435456 : MASK_ASSIST_SELECT_TARGET;
            LAYER_BUILDING = LayerMask.NameToLayer(LAYER_NAME_BUILDING);
            LAYER_BUILDING = LAYER_BUILDING < 0 ? 12 : LAYER_BUILDING;
            MASK_BUILDING = LayerMask.GetMask(new string[] { LAYER_NAME_BUILDING });
            MASK_BUILDING = MASK_BUILDING < 0 ? 4096 : MASK_BUILDING;
            LAYER_UI = LayerMask.NameToLayer(LAYER_NAME_UI);
            LAYER_UI = LAYER_UI < 0 ? 5 : LAYER_UI;
            MASK_UI = LayerMask.GetMask(new string[] { LAYER_NAME_UI });
            MASK_UI = MASK_UI < 0 ? 32 : MASK_UI;
            // The bullet layers here, and the sky box, battle effect, scene effect and main-player
            // trigger layers further down, get only an index; no mask is computed for them in this
            // method.
            LAYER_BULLET = LayerMask.NameToLayer(LAYER_NAME_BULLET);
            LAYER_BULLET = LAYER_BULLET < 0 ? 15 : LAYER_BULLET;
            LAYER_BULLET_ENEMY = LayerMask.NameToLayer(LAYER_NAME_BULLET_ENEMY);
            LAYER_BULLET_ENEMY = LAYER_BULLET_ENEMY < 0 ? 30 : LAYER_BULLET_ENEMY;
            LAYER_BULLET_CONVEYER = LayerMask.NameToLayer(LAYER_NAME_BULLET_CONVEYER);
            LAYER_BULLET_CONVEYER = LAYER_BULLET_CONVEYER < 0 ? 22 : LAYER_BULLET_CONVEYER;
            LAYER_BULLET_CONVEYER_ENEMY = LayerMask.NameToLayer(LAYER_NAME_BULLET_CONVEYER_ENEMY);
            LAYER_BULLET_CONVEYER_ENEMY = LAYER_BULLET_CONVEYER_ENEMY < 0 ? 25 : LAYER_BULLET_CONVEYER_ENEMY;
            // This replaces the initializer value of MASK_OTHER_PLAYER, which combined the friend
            // and enemy masks, with the mask of the single layer named "OtherPlayer", or 65536 (1
            // << 16) when the result is negative.
            LAYER_OTHER_PLAYER = LayerMask.NameToLayer(LAYER_NAME_OTHER_PLAYER);
            LAYER_OTHER_PLAYER = LAYER_OTHER_PLAYER < 0 ? 16 : LAYER_OTHER_PLAYER;
            MASK_OTHER_PLAYER = LayerMask.GetMask(new string[] { LAYER_NAME_OTHER_PLAYER });
            MASK_OTHER_PLAYER = MASK_OTHER_PLAYER < 0 ? 65536 : MASK_OTHER_PLAYER;
            LAYER_AIR_WALL = LayerMask.NameToLayer(LAYER_NAME_AIR_WALL);
            LAYER_AIR_WALL = LAYER_AIR_WALL < 0 ? 17 : LAYER_AIR_WALL;
            MASK_AIR_WALL = LayerMask.GetMask(new string[] { LAYER_NAME_AIR_WALL });
            MASK_AIR_WALL = MASK_AIR_WALL < 0 ? 131072 : MASK_AIR_WALL;
            LAYER_SKY_BOX = LayerMask.NameToLayer(LAYER_NAME_SKY_BOX);
            LAYER_SKY_BOX = LAYER_SKY_BOX < 0 ? 8 : LAYER_SKY_BOX;
            LAYER_BATTLE_EFFECT = LayerMask.NameToLayer(LAYER_NAME_BATTLE_EFFECT);
            LAYER_BATTLE_EFFECT = LAYER_BATTLE_EFFECT < 0 ? 18 : LAYER_BATTLE_EFFECT;
            LAYER_SCENE_EFFECT = LayerMask.NameToLayer(LAYER_NAME_SCENE_EFFECT);
            LAYER_SCENE_EFFECT = LAYER_SCENE_EFFECT < 0 ? 19 : LAYER_SCENE_EFFECT;
            LAYER_DEATH_BOX = LayerMask.NameToLayer(LAYER_NAME_DEATH_BOX);
            LAYER_DEATH_BOX = LAYER_DEATH_BOX < 0 ? 21 : LAYER_DEATH_BOX;
            MASK_DEATH_BOX = LayerMask.GetMask(new string[] { LAYER_NAME_DEATH_BOX });
            MASK_DEATH_BOX = MASK_DEATH_BOX < 0 ? 2097152 : MASK_DEATH_BOX;
            LAYER_MAIN_PLAYER_TRIGGER = LayerMask.NameToLayer(LAYER_NAME_MAIN_PLAYER_TRIGGER);
            LAYER_MAIN_PLAYER_TRIGGER = LAYER_MAIN_PLAYER_TRIGGER < 0 ? 24 : LAYER_MAIN_PLAYER_TRIGGER;
        }

        #region Actor配置表字段的名称
        /// <summary>
        /// A get-only property rather than a field, so callers cannot assign it; every read returns
        /// 1.
        /// </summary>
        public static float ACTOR_SMEAR_WIDTH
        {
            get
            {
                return 1f;
            }
        }
        /// <summary>
        /// Returns the const LEVEL_SERVICE_DELAY, so it reads 10 and follows that constant if it is
        /// edited; ACTOR_PROTROLLER_RADIUS below returns the same constant, so the two properties
        /// always give equal values.
        /// </summary>
        public static float ACTOR_OFFSET_POS_Z
        {
            get
            {
                return LEVEL_SERVICE_DELAY;
            }
        }
        public static float ACTOR_PROTROLLER_RADIUS
        {
            get
            {
                return LEVEL_SERVICE_DELAY;
            }
        }
        #endregion

        #region mftf 옵션명 수정
        /// <summary>
        /// Unlike the consts above, these static fields can be reassigned at run time; code that
        /// reads them each time sees the change, while a value already copied into a local float
        /// keeps the old number.
        /// </summary>
        public static float MFTF_OPTION_1 = 9f;
        public static float MFTF_OPTION_2 = 18f;
        public static float MFTF_OPTION_3 = 0.01f;
        public static float MFTF_OPTION_4 = 3f;
        public static float MFTF_OPTION_5 = 1f;
        public static float MFTF_OPTION_6 = 10f;
        #endregion

        #region 主角行走及跳跃参数
        /// <summary>
        /// 主角最大移动速度
        /// </summary>
        public static float PLAYER_MAX_MOVE_SPEED = 10f;
        
        /// <summary>
        /// 主角奔跑速度
        /// </summary>
        public static float PLAYER_RUN_SPEED = 10f;
        
        /// <summary>
        /// 抛体重力加速系数
        /// </summary>
        public static float PROJECTILE_GRAVITY = 150f;
        
        /// <summary>
        /// 主角跳跃中是否锁定视角
        /// </summary>
        public static bool LOCK_VIEW_ON_JUMP = false;
        
        /// <summary>
        /// 帧率上限
        /// </summary>
        public static int FRAME_RATE_LIMIT = 60;
        
        /// <summary>
        /// 镜头透明度
        /// </summary>
        public static string CAMERA_ALPHA = "";

        /// <summary>
        /// 联机村落镜头缩放最大值
        /// </summary>
        public static float VILLAGE_CAMERA_ZOOM_MAX = 2f;

        /// <summary>
        /// PVP镜头缩放最小值
        /// </summary>
        public static float PVP_CAMERA_ZOOM_MIN = 1f;
        /// <summary>
        /// PVP镜头缩放最大值
        /// </summary>
        public static float PVP_CAMERA_ZOOM_MAX = 1f;

        /// <summary>
        /// 镜头旋转的动摇频率
        /// </summary>
        public static float CAMERA_SHAKE_FREQUENCY = 2f;

        /// <summary>
        /// These strings are the names InitLayers passes to LayerMask.NameToLayer and
        /// LayerMask.GetMask; each must match a layer defined in the project's tag manager, or the
        /// lookup fails and the hard-coded fallback index is used instead.
        /// </summary>
        public static string LAYER_NAME_DEFAULT = "Default";
        public static string LAYER_NAME_MAIN_PLAYER = "MainPlayer";
        public static string LAYER_NAME_FRIEND = "OtherPlayer_Friend";
        public static string LAYER_NAME_FRIEND_SHIELD = "OtherPlayer_Friend_Shield";
        public static string LAYER_NAME_ENEMY = "OtherPlayer_Enemy";
        public static string LAYER_NAME_ENEMY_SHIELD = "OtherPlayer_Enemy_Shield";
        /// <summary>
        /// Holds the same text as LAYER_NAME_FRIEND_SHIELD, "OtherPlayer_Friend_Shield", so a
        /// lookup with either field resolves to the same layer.
        /// </summary>
        public static string LAYER_NAME_FRIEND_SHIELD_2 = "OtherPlayer_Friend_Shield";
        public static string LAYER_NAME_OTHER_PLAYER = "OtherPlayer";
        public static string LAYER_NAME_TARGET_CAR = "TargetCar";
        public static string LAYER_NAME_AUTO_TARGET = "AutoTarget";
        public static string LAYER_NAME_ASSIST_SELECT_TARGET = "AssistSelectTarget";
        public static string LAYER_NAME_BUILDING = "Building";
        public static string LAYER_NAME_AIR_WALL = "AirWall";
        public static string LAYER_NAME_BULLET = "Bullet";
        public static string LAYER_NAME_BULLET_ENEMY = "Bullet_Enemy";
        public static string LAYER_NAME_BULLET_ALL = "Bullet_All";
        public static string LAYER_NAME_UI = "UI";
        public static string LAYER_NAME_BATTLE_EFFECT = "BattleEffect";
        public static string LAYER_NAME_SCENE_EFFECT = "SceneEffect";
        public static string LAYER_NAME_DEATH_BOX = "DeathBox";
        public static string LAYER_NAME_SKY_BOX = "SkyBox";
        public static string LAYER_NAME_MAIN_PLAYER_TRIGGER = "MainPlayerTrigger";
        public static string LAYER_NAME_BUNKER = "Bunker";
        public static string LAYER_NAME_NO_DISPLAY_RED_WIRE = "NoDisplayRedWire";
        public static string LAYER_NAME_MAIN_PLAYER_ENEMY = "MainPlayer_Enemy";
        public static string LAYER_NAME_BULLET_CONVEYER = "Bullet_Conveyer";
        public static string LAYER_NAME_BULLET_CONVEYER_ENEMY = "Bullet_Conveyer_Enemy";
        #endregion

        #region Layer & LayerMask
        /// <summary>
        /// These are the defaults in effect until InitLayers assigns them. Several start at 0,
        /// which is the index of Unity's built-in Default layer.
        /// </summary>
        public static int LAYER_DEFAULT = 0;
        public static int LAYER_MAIN_PLAYER = 9;//玩家自身
        public static int LAYER_FRIEND = 11;//其他玩家
        public static int LAYER_FRIEND_SHIELD = 26;
        public static int LAYER_ENEMY = 13;//敌人
        public static int LAYER_ENEMY_SHIELD = 29;
        public static int LAYER_OTHER_PLAYER = 0;
        public static int LAYER_AUTO_TARGET = 0;//自瞄对象
        public static int LAYER_ASSIST_SELECT_TARGET = 0;//辅助瞄准对象
        public static int LAYER_BUILDING = 12;//Building
        public static int LAYER_AIR_WALL = 0;
        public static int LAYER_BULLET = 0;
        public static int LAYER_BULLET_ENEMY = 30;
        public static int LAYER_BULLET_ALL = 31;
        public static int LAYER_BULLET_CONVEYER = 0;
        public static int LAYER_BULLET_CONVEYER_ENEMY = 0;
        public static int LAYER_UI = 0;
        public static int LAYER_SKY_BOX = 0;
        public static int LAYER_BATTLE_EFFECT = 0;
        public static int LAYER_SCENE_EFFECT = 0;
        public static int LAYER_DEATH_BOX = 0;
        public static int LAYER_MAIN_PLAYER_TRIGGER = 0;
        public static int LAYER_EXTRA_1 = 0;
        public static int LAYER_EXTRA_2 = 0;
        public static int LAYER_SPECIAL = 4;
        public static int LAYER_EXTRA_3 = 0;
        public static int LAYER_TARGET_CAR = 32;//目标车
        public static int LAYER_MAIN_PLAYER_ENEMY = 20;
        public static int LAYER_EXTRA_4 = 0;
        /// <summary>
        /// Static field initializers run in textual order, so these masks read the LAYER_ values
        /// declared just above: 1 &lt;&lt; 9 = 512 for the main player, 1 &lt;&lt; 11 = 2048 for
        /// friends, 1 &lt;&lt; 13 = 8192 for enemies and 1 &lt;&lt; 12 = 4096 for buildings. If
        /// they were moved above those fields, they would read 0 and each mask would become 1.
        /// </summary>
        public static int MASK_MAIN_PLAYER = 1 << LAYER_MAIN_PLAYER;
        public static int MASK_FRIEND = 1 << LAYER_FRIEND;
        public static int MASK_FRIEND_SHIELD = 1 << LAYER_FRIEND_SHIELD;
        public static int MASK_ENEMY = 1 << LAYER_ENEMY;
        public static int MASK_ENEMY_SHIELD = 1 << LAYER_ENEMY_SHIELD;
        /// <summary>
        /// Starts as the union of both camps, 2048 | 8192 = 10240, so one physics query with it
        /// hits friend and enemy layers alike until InitLayers overwrites it.
        /// </summary>
        public static int MASK_OTHER_PLAYER = MASK_FRIEND | MASK_ENEMY;
        public static int MASK_AUTO_TARGET = 0;
        public static int MASK_ASSIST_SELECT_TARGET = 0;
        public static int MASK_BUILDING = 1 << LAYER_BUILDING;
        public static int MASK_AIR_WALL = 0;
        public static int MASK_UI = 0;
        public static int MASK_TARGET_CAR = 0;
        public static int MASK_DEATH_BOX = 0;
        public static int MASK_EXTRA_1 = 0;
        public static int MASK_EXTRA_2 = 0;
        /// <summary>
        /// 1 &lt;&lt; 4 = 16; InitLayers changes neither LAYER_SPECIAL nor MASK_SPECIAL, so both
        /// keep these initial values.
        /// </summary>
        public static int MASK_SPECIAL = 1 << LAYER_SPECIAL;
        public static int MASK_EXTRA_3 = 0;
        public static int MASK_EXTRA_4 = 0;
        public static int MASK_MAIN_PLAYER_ENEMY = 0;
        public static int MASK_EXTRA_5 = 0;
        public static int MISC_INT_1 = 1;
        public static int MISC_INT_2 = 2;
        public static int MISC_INT_3 = 45;
        public static int MISC_INT_4 = 60;
        public static int MISC_INT_5 = 32;
        #endregion

        #region Time&Speed&Distance

        // 1时间
        /// <summary>
        ///1/1000秒
        /// </summary>
        public static float MILLISECOND = 0.001f;

        // 3速度
        public static float SPEED_UNIT = 10f;
        #endregion


        #region B&S
        /// <summary>
        /// Vector3 is a struct, so each read hands out a copy; changing a component of that copy
        /// leaves this field untouched, while assigning the field itself changes it for every later
        /// reader.
        /// </summary>
        public static Vector3 BODY_CENTER_OFFSET = new Vector3(0f, -0.15f, 0f);

        public static float COVER_OFFSET = 0.15f;

        public static float STEP_UNIT = 0.1f;

        public static float WEAPON_LENGTH = 0.25f;
        
        public static float VIEW_CAST_TIME = 5f;

        public static float MOVE_STEP = 1.5f;
        
        public static float WALK_SPEED = 10f;

        public static float STAND_HEIGHT = 1.7f;
        /// <summary>
        /// Sits 0.5 below STAND_HEIGHT's 1.7.
        /// </summary>
        public static float STAND_HEIGHT_MIN = 1.2f;
        
        public static float RENDER_OFFSET_X = -0.01f;

        public static float AI_SPEED = 0.1f;

        public static float AI_STEP_DISTANCE = 0.04f;

        public static float MIN_ATTACK_DISTANCE = 0f;

        public static float MAX_ATTACK_DISTANCE = 2f;

        public static float CRUISE_SPEED = 3f;

        public static float ACCELERATE_OFFSET = 0.5f;

        public static float MOVE_MULTIPLE = 6f;

        public static float RECOVERY_RANGE = 40f;

        /// <summary>
        /// AIO And Recovery Distance
        /// </summary>
        public static float RECOVERY_DISTANCE = 200f;
        #endregion


        #region Shader关键字          
        public static float LIGHT_KEY = 0.2f;

        public static float AI_ANIMATION_TIME = 2.5f;

        public static float KEY_POINT_APPROACH_TIME = 0.2f;

        public static float ACTION_TAKE_TIME = 0.7f;

        public static float ACTIVE_SKILL_DURATION = 1f;
        #endregion

        #region fpscamera Num
        public static float CAMERA_FAR = 1f;
        #endregion

        #region Marching Overlap
        public static float DOOR_MOVE_DISTANCE = 1f;

        public static float SCENE_ALERT_SPEED = 5f;

        /// <summary>
        /// The only negative value in this region.
        /// </summary>
        public static float GROUND_MARGIN = -20f;
        #endregion

        #region Portal
        /// <summary>
        /// Entry and exit scales are equal, each 1.01, that is 1% above unit size.
        /// </summary>
        public static float PORTAL_EXIT_SCALE = 1.01f;

        public static float PORTAL_ENTRY_SCALE = 1.01f;

        public static float PORTAL_OFFSET = 0.1f;
        #endregion

        #region 
        /// <summary>
        /// 우주
        /// </summary>
        public static float SPACE_VALUE = 50;
        #endregion

        public static float MISC_FLOAT = 0.1f;


        #region Debug switches
        /// <summary>
        /// Twenty run-time-assignable flags; all start true except numbers 12, 16, 18, 19 and 20,
        /// which start false.
        /// </summary>
        public static bool DEBUG_SWITCH_01 = true;
        public static bool DEBUG_SWITCH_02 = true;
        public static bool DEBUG_SWITCH_03 = true;
        public static bool DEBUG_SWITCH_04 = true;
        public static bool DEBUG_SWITCH_05 = true;
        public static bool DEBUG_SWITCH_06 = true;
        public static bool DEBUG_SWITCH_07 = true;
        public static bool DEBUG_SWITCH_08 = true;
        public static bool DEBUG_SWITCH_09 = true;
        public static bool DEBUG_SWITCH_10 = true;
        public static bool DEBUG_SWITCH_11 = true;
        public static bool DEBUG_SWITCH_12 = false;
        public static bool DEBUG_SWITCH_13 = true;
        public static bool DEBUG_SWITCH_14 = true;
        public static bool DEBUG_SWITCH_15 = true;
        public static bool DEBUG_SWITCH_16 = false;
        public static bool DEBUG_SWITCH_17 = true;
        public static bool DEBUG_SWITCH_18 = false;
        public static bool DEBUG_SWITCH_19 = false;
        public static bool DEBUG_SWITCH_20 = false;
        #endregion

        #region  武器能量相关
        public static float WEAPON_UPGRADE_PARTICLES = 0f;

        public static float SECONDARY_BUFF_DESTROY_TIME = 0f;

        public static float SUPER_ARMOR_DAMAGE = 0.8f;

        public static float WEAPON_ENERGY_RATE = 0.5f;

        /// <summary>
        /// Declared as int while the other values in this region are float, so arithmetic mixing
        /// them promotes it to float.
        /// </summary>
        public static int SECONDARY_THROW_RANGE = 40;
        #endregion

        #region Callback
        /// <summary>
        /// Vector2 is a struct like BODY_CENTER_OFFSET's Vector3, so readers receive copies, and
        /// only assigning these fields changes what later readers see.
        /// </summary>
        public static Vector2 AI_SKILL_FIRE_VECTOR = new Vector2(-1, 1);

        public static Vector2 ROLE_SKILL_FIRE_VECTOR = new Vector2(1, 2);

        public static Vector2 QUADRUPED_SKILL_FIRE_VECTOR = new Vector2(0.5f, 1);
        #endregion

        #region 목걸이
        /// <summary>
        /// Starts at 0, as does TICKET_RATE below, so any product with either is 0 until the fields
        /// are assigned other values.
        /// </summary>
        public static float NECKLACE_USE_RATE = 0;

        // 티켓을 얻을 확률
        public static float TICKET_RATE = 0;

        // 보스해금이 필요한 보석의 종류
        public static int BOSS_UNLOCK_GEM_KINDS = 6;

        public static float NECKLACE_VALUE = 0.5f;
        #endregion
    }
}
