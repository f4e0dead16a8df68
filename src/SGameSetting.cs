/*
 * Keeps game-wide settings in public static fields: layer names, the layer indices and bit masks
 * resolved from them, ray distances and default key bindings. Until Init runs, every LAYER_VALUE_*
 * and LAYER_MASK_* field holds 0. Init first calls Init_LayerValue, which asks Unity's LayerMask
 * for each name's index and mask and swaps in a fixed index when a result is negative, and then
 * calls Init_OtherConfig. None of the fields is readonly, so any code can overwrite them, and Init
 * resolves whatever names the fields hold when it runs.
 */
using UnityEngine;

/// <summary>
/// Game setting.
/// </summary>
public partial class SGameSetting
{
	#region 常量定义
	/// <summary>
	/// 游戏层级表
	/// </summary>
	public static string LAYER_NAME_DEFAULT = "Default";
	/// <summary>
	/// Each name must match a layer defined in the project exactly. LayerMask.NameToLayer returns
	/// -1 for an unknown name, and that value selects the fixed fallback index in Init_LayerValue.
	/// </summary>
	public static string LAYER_NAME_MAIN_PLAYER = "MainPlayer";
	public static string LAYER_NAME_OTHER_PLAYER_FRIEND = "OtherPlayer_Friend";
	public static string LAYER_NAME_OTHER_PLAYER_ENEMY = "OtherPlayer_Enemy";
	public static string LAYER_NAME_OTHER_PLAYER_ENEMY_SHIELD = "OtherPlayer_Enemy_Shield";
	public static string LAYER_NAME_OTHER_PLAYER = "OtherPlayer";
	public static string LAYER_NAME_AUTOTARGET = "AutoTarget";
	public static string LAYER_NAME_BUILDING = "Building";
	public static string LAYER_NAME_AIR_WALL = "AirWall";
	public static string LAYER_NAME_BULLET = "Bullet";
	public static string LAYER_NAME_UI = "UI";
	public static string LAYER_NAME_DEATH_BOX = "DeathBox";
	public static string LAYER_NAME_SKYBOX = "SkyBox";
	public static string LAYER_NAME_MAINPLAYER_TRIGGER = "MainPlayerTrigger";
	public static string LAYER_NAME_COINCIDE_TRIGGER = "CoincideTrigger";
	public static string LAYER_NAME_MAIN_PLAYER_ENEMY = "MainPlayer_Enemy";
	#endregion

	#region 射线
	/// <summary>
	/// These are const, unlike the fields around them, so they are compiled into their callers and
	/// cannot be changed at runtime. The distances are in Unity world units.
	/// </summary>
	public const float FIRE_RAYTEST_LENGTH = 1000f;
	public const float FIRE_LINE_EFFECT_DISTANCE = 100f;
	public const float GUN_RAYHITPOS_DISTANCE = 20f;
	#endregion

	#region 反映
	/// <summary>
	/// 游戏层级表
	/// </summary>	
	public static int LAYER_VALUE_DEFAULT = 0;

	/// <summary>
	/// Index 0 is Unity's Default layer, so reading one of these fields before Init gives the
	/// Default layer and raises no error.
	/// </summary>
	public static int LAYER_VALUE_MAIN_PLAYER = 0;

	public static int LAYER_VALUE_OTHER_PLAYER_FRIEND = 0;

	public static int LAYER_VALUE_OTHER_PLAYER_ENEMY = 0;

	public static int LAYER_VALUE_OTHER_PLAYER_ENEMY_SHIELD = 0;

	public static int LAYER_VALUE_OTHER_PLAYER = 0;

	public static int LAYER_VALUE_AUTOTARGET = 0;

	public static int LAYER_VALUE_BUILDING = 0;

	public static int LAYER_VALUE_AIR_WALL = 0;

	public static int LAYER_VALUE_BULLET = 0;

	public static int LAYER_VALUE_UI = 0;
	public static int LAYER_VALUE_SKYBOX = 0;

	public static int LAYER_VALUE_DEATH_BOX = 0;

	/// <summary>
	/// Init_LayerValue gives MainPlayerTrigger an index but has no mask field for it. It does not
	/// assign Default or CoincideTrigger, so those keep 0.
	/// </summary>
	public static int LAYER_VALUE_MAINPLAYER_TRIGGER = 0;
	public static int LAYER_VALUE_COINCIDE_TRIGGER = 0;
	public static int LAYER_VALUE_MAIN_PLAYER_ENEMY = 0;

	/// <summary>
	/// A mask has one bit per layer. Layer 12 gives 1 &lt;&lt; 12 = 4096, and masks joined with |
	/// select several layers at once.
	/// </summary>
	public static int LAYER_MASK_DEFAULT = 0;

	public static int LAYER_MASK_MAIN_PLAYER = 0;

	public static int LAYER_MASK_OTHER_PLAYER_FRIEND = 0;

	public static int LAYER_MASK_OTHER_PLAYER_ENEMY = 0;

	public static int LAYER_MASK_OTHER_PLAYER_ENEMY_SHIELD = 0;

	public static int LAYER_MASK_OTHER_PLAYER = 0;

	public static int LAYER_MASK_AUTOTARGET = 0;

	public static int LAYER_MASK_BUILDING = 0;

	public static int LAYER_MASK_AIR_WALL = 0;

	public static int LAYER_MASK_UI = 0;

	public static int LAYER_MASK_DEATH_BOX = 0;

	public static int LAYER_MASK_MAIN_PLAYER_ENEMY = 0;

	#endregion

	//键盘设置
	public static KeyCode KeyCode_Jump = KeyCode.Space;
	/// <summary>
	/// Key bindings are plain static fields, so they can be reassigned at runtime, and every reader
	/// sees the new key.
	/// </summary>
	public static KeyCode KeyCode_Crouch = KeyCode.LeftControl;
	public static KeyCode KeyCode_Weapon1 = KeyCode.Alpha1;
	public static KeyCode KeyCode_Weapon2 = KeyCode.Alpha2;
	public static KeyCode KeyCode_Weapon3 = KeyCode.Alpha3;
	public static KeyCode KeyCode_Reload = KeyCode.R;
	public static KeyCode KeyCode_Fight = KeyCode.F;
    public static KeyCode KeyCode_Skill1 = KeyCode.CapsLock;
	public static KeyCode KeyCode_Skill2 = KeyCode.E;
	public static KeyCode KeyCode_Skill3 = KeyCode.Q;
	public static KeyCode KeyCode_Skill4 = KeyCode.None;
	public static KeyCode KeyCode_Skill5 = (KeyCode)1;
	public static KeyCode KeyCode_Skill6 = KeyCode.Space;
	public static KeyCode KeyCode_W = KeyCode.W;
	public static KeyCode KeyCode_S = KeyCode.S;

	//sgame全局配置
	public static float HEROMAIN_SCENECAMERA_ROT_X = 0f;

    #region 机制

    #endregion

    #region 初始化
    /// <summary>
    /// Each call repeats every lookup and overwrites the fields, so a second call gives the same
    /// values unless the project's layers have changed.
    /// </summary>
    public static void Init()
	{
		Init_LayerValue();
		Init_OtherConfig();
    }

	private static void Init_LayerValue()
    {
		// If "MainPlayer" is not a defined layer, NameToLayer returns -1 and the next line
		// replaces it with 9. Otherwise the real index is kept.
		LAYER_VALUE_MAIN_PLAYER = LayerMask.NameToLayer(LAYER_NAME_MAIN_PLAYER);
		LAYER_VALUE_MAIN_PLAYER = (LAYER_VALUE_MAIN_PLAYER < 0 ? 9 : LAYER_VALUE_MAIN_PLAYER);
		// The mask comes from its own GetMask call, not from the index above. It is replaced by
		// the bit of the same fixed index (1 << 9 = 512) only when GetMask returns a negative
		// value.
		LAYER_MASK_MAIN_PLAYER = LayerMask.GetMask(new string[] { LAYER_NAME_MAIN_PLAYER });
		LAYER_MASK_MAIN_PLAYER = (LAYER_MASK_MAIN_PLAYER < 0 ? (1 << 9) : LAYER_MASK_MAIN_PLAYER);

		// This layer, like Bullet and SkyBox below, resolves only an index, with fallback 24.
		LAYER_VALUE_MAINPLAYER_TRIGGER = LayerMask.NameToLayer(LAYER_NAME_MAINPLAYER_TRIGGER);
		LAYER_VALUE_MAINPLAYER_TRIGGER = (LAYER_VALUE_MAINPLAYER_TRIGGER < 0 ? 24 : LAYER_VALUE_MAINPLAYER_TRIGGER);

		// Each layer below follows the same pattern with its own fallback index. When adding a
		// layer, keep the fallback index and the mask shift equal so that the value and the mask
		// name the same layer.
		LAYER_VALUE_OTHER_PLAYER_FRIEND = LayerMask.NameToLayer(LAYER_NAME_OTHER_PLAYER_FRIEND);
		LAYER_VALUE_OTHER_PLAYER_FRIEND = (LAYER_VALUE_OTHER_PLAYER_FRIEND < 0 ? 11 : LAYER_VALUE_OTHER_PLAYER_FRIEND);
		LAYER_MASK_OTHER_PLAYER_FRIEND = LayerMask.GetMask(new string[] { LAYER_NAME_OTHER_PLAYER_FRIEND });
		LAYER_MASK_OTHER_PLAYER_FRIEND = (LAYER_MASK_OTHER_PLAYER_FRIEND < 0 ? (1 << 11) : LAYER_MASK_OTHER_PLAYER_FRIEND);

		LAYER_VALUE_OTHER_PLAYER_ENEMY = LayerMask.NameToLayer(LAYER_NAME_OTHER_PLAYER_ENEMY);
		LAYER_VALUE_OTHER_PLAYER_ENEMY = (LAYER_VALUE_OTHER_PLAYER_ENEMY < 0 ? 13 : LAYER_VALUE_OTHER_PLAYER_ENEMY);
		LAYER_MASK_OTHER_PLAYER_ENEMY = LayerMask.GetMask(new string[] { LAYER_NAME_OTHER_PLAYER_ENEMY });
		LAYER_MASK_OTHER_PLAYER_ENEMY = (LAYER_MASK_OTHER_PLAYER_ENEMY < 0 ? (1 << 13) : LAYER_MASK_OTHER_PLAYER_ENEMY);

		LAYER_VALUE_OTHER_PLAYER_ENEMY_SHIELD = LayerMask.NameToLayer(LAYER_NAME_OTHER_PLAYER_ENEMY_SHIELD);
		LAYER_VALUE_OTHER_PLAYER_ENEMY_SHIELD = (LAYER_VALUE_OTHER_PLAYER_ENEMY_SHIELD < 0 ? 29 : LAYER_VALUE_OTHER_PLAYER_ENEMY_SHIELD);
		LAYER_MASK_OTHER_PLAYER_ENEMY_SHIELD = LayerMask.GetMask(new string[] { LAYER_NAME_OTHER_PLAYER_ENEMY_SHIELD });
		// Fallback mask 1 << 29 = 536870912, the bit for the fallback index 29.
		LAYER_MASK_OTHER_PLAYER_ENEMY_SHIELD = (LAYER_MASK_OTHER_PLAYER_ENEMY_SHIELD < 0 ? (1 << 29) : LAYER_MASK_OTHER_PLAYER_ENEMY_SHIELD);

		LAYER_VALUE_OTHER_PLAYER = LayerMask.NameToLayer(LAYER_NAME_OTHER_PLAYER);
		LAYER_VALUE_OTHER_PLAYER = (LAYER_VALUE_OTHER_PLAYER < 0 ? 16 : LAYER_VALUE_OTHER_PLAYER);
		LAYER_MASK_OTHER_PLAYER = LayerMask.GetMask(new string[] { LAYER_NAME_OTHER_PLAYER });
		LAYER_MASK_OTHER_PLAYER = (LAYER_MASK_OTHER_PLAYER < 0 ? (1 << 16) : LAYER_MASK_OTHER_PLAYER);

		LAYER_VALUE_AUTOTARGET = LayerMask.NameToLayer(LAYER_NAME_AUTOTARGET);
		LAYER_VALUE_AUTOTARGET = (LAYER_VALUE_AUTOTARGET < 0 ? 14 : LAYER_VALUE_AUTOTARGET);
		LAYER_MASK_AUTOTARGET = LayerMask.GetMask(new string[] { LAYER_NAME_AUTOTARGET });
		LAYER_MASK_AUTOTARGET = (LAYER_MASK_AUTOTARGET < 0 ? (1 << 14) : LAYER_MASK_AUTOTARGET);

		// Bullet resolves only an index, with fallback 15. No mask is built for it.
		LAYER_VALUE_BULLET = LayerMask.NameToLayer(LAYER_NAME_BULLET);
		LAYER_VALUE_BULLET = (LAYER_VALUE_BULLET < 0 ? 15 : LAYER_VALUE_BULLET);
	

		LAYER_VALUE_BUILDING = LayerMask.NameToLayer(LAYER_NAME_BUILDING);
		LAYER_VALUE_BUILDING = (LAYER_VALUE_BUILDING < 0 ? 12 : LAYER_VALUE_BUILDING);
		LAYER_MASK_BUILDING = LayerMask.GetMask(new string[] { LAYER_NAME_BUILDING });
		LAYER_MASK_BUILDING = (LAYER_MASK_BUILDING < 0 ? (1 << 12) : LAYER_MASK_BUILDING);

		LAYER_VALUE_AIR_WALL = LayerMask.NameToLayer(LAYER_NAME_AIR_WALL);
		LAYER_VALUE_AIR_WALL = (LAYER_VALUE_AIR_WALL < 0 ? 17 : LAYER_VALUE_AIR_WALL);
		LAYER_MASK_AIR_WALL = LayerMask.GetMask(new string[] { LAYER_NAME_AIR_WALL });
		LAYER_MASK_AIR_WALL = (LAYER_MASK_AIR_WALL < 0 ? (1 << 17) : LAYER_MASK_AIR_WALL);

		// The fallback 5 equals the index of Unity's built-in UI layer.
		LAYER_VALUE_UI = LayerMask.NameToLayer(LAYER_NAME_UI);
		LAYER_VALUE_UI = (LAYER_VALUE_UI < 0 ? 5 : LAYER_VALUE_UI);
		LAYER_MASK_UI = LayerMask.GetMask(new string[] { LAYER_NAME_UI });
		LAYER_MASK_UI = (LAYER_MASK_UI < 0 ? (1 << 5) : LAYER_MASK_UI);

		LAYER_VALUE_SKYBOX = LayerMask.NameToLayer(LAYER_NAME_SKYBOX);
		LAYER_VALUE_SKYBOX = (LAYER_VALUE_SKYBOX < 0 ? 8 : LAYER_VALUE_SKYBOX);

		LAYER_VALUE_DEATH_BOX = LayerMask.NameToLayer(LAYER_NAME_DEATH_BOX);
		LAYER_VALUE_DEATH_BOX = (LAYER_VALUE_DEATH_BOX < 0 ? 21 : LAYER_VALUE_DEATH_BOX);
		LAYER_MASK_DEATH_BOX = LayerMask.GetMask(new string[] { LAYER_NAME_DEATH_BOX });
		LAYER_MASK_DEATH_BOX = (LAYER_MASK_DEATH_BOX < 0 ? (1 << 21) : LAYER_MASK_DEATH_BOX);

		LAYER_VALUE_MAIN_PLAYER_ENEMY = LayerMask.NameToLayer(LAYER_NAME_MAIN_PLAYER_ENEMY);
		LAYER_VALUE_MAIN_PLAYER_ENEMY = (LAYER_VALUE_MAIN_PLAYER_ENEMY < 0 ? 20 : LAYER_VALUE_MAIN_PLAYER_ENEMY);
		LAYER_MASK_MAIN_PLAYER_ENEMY = LayerMask.GetMask(new string[] { LAYER_NAME_MAIN_PLAYER_ENEMY });
		LAYER_MASK_MAIN_PLAYER_ENEMY = (LAYER_MASK_MAIN_PLAYER_ENEMY < 0 ? (1 << 20) : LAYER_MASK_MAIN_PLAYER_ENEMY);
	}

	private static void Init_OtherConfig()
    {
		
    }

	#endregion
}
