/*
 * Only declares constants: node and bone names, a name prefix, effect and body-part keys, role and
 * team strings, and a few small integer codes. It holds no state and needs no setup. Because the
 * members are const, each value is copied into the code that uses it at compile time, so a change
 * here takes effect only after that code is rebuilt.
 */
namespace GameConst
{
	// GameObject素材名 Begin
	// 模型 Begin
	public class ModelDefine
	{
		/// <summary>
		/// BIP_ROLE_HEAD and BIP_HEAD hold the same string, so a name check against either matches
		/// the same node.
		/// </summary>
		public const string BIP_RIGHT_HAND = "Bip_RightHandCenter";
		// right Hand
		public const string BIP_LEFT_HAND = "Bip_LeftHandCenter";
		// left Hand
		public const string BIP_ROLE_HEAD = "Bip_Head";
		// 角色Head
		public const string BIP_HIPS = "Bip_Hips";
		// Hips
		public const string BIP_SPINE = "Bip_Spine";
		// Spine
		public const string BIP_CHEST = "Bip_Chest";
		// Chest
		public const string BIP_HEAD = "Bip_Head";
		// Head
		public const string BIP_PREFIX = "Bip_";
		// 角色移动关节名开头

		public const string SELF_HIT = "selfhit";
		public const string IK_TARGET_LEFT_HAND = "IKTargetPoint_LeftHand";
		public const string IK_TARGET_RIGHT_HAND = "IKTargetPoint_RightHand";
		public const string IK_TARGET_HEAD = "IKTargetPoint_Head";

		/// <summary>
		/// The integer SLOT_TYPE_* codes 1 to 3 sit beside the string slot names, but nothing here
		/// links a code to a name.
		/// </summary>
		public const string SLOT_RIGHT_HAND = "Slot_RightHand";
		public const string SLOT_LEFT_HAND = "Slot_LeftHand";
		public const string SLOT_HEAD = "Slot_Head";
		public const string SLOT_SCENE_CAMERA = "Slot_SceneCamera";
		public const string SLOT_MAIN_PLAYER_CAMERA = "Slot_MainPlayerCamera";
		public const int SLOT_TYPE_RIGHT_HAND = 1;
        public const int SLOT_TYPE_LEFT_HAND = 2;
        public const int SLOT_TYPE_HEAD = 3;
		public const string WEAPON_ROOT = "b_root";
		public const string SLOT_FIRE = "Slot_Fire";
		public const string SLOT_CARTRIDGE = "Slot_Cartridge";
		public const string SLOT_GRENADE = "Slot_Liudan";

		// 特效节点
		public const string EFFECT = "effect";

		public const string EFFECT1 = "effect1";

		public const string EFFECT2 = "effect2";
		// 特效节点头部位置
		public const string EFFECT_POS_HEAD = "head";
		/// <summary>
		/// Several EFFECT_POS_* and BODY_PART_* values share strings such as "head", "arm", "hand"
		/// and "foot", so values from the two groups compare equal.
		/// </summary>
		public const string EFFECT_POS_ARM = "arm";
		public const string EFFECT_POS_HAND = "hand";
		public const string EFFECT_POS_LEG = "leg";
		public const string EFFECT_POS_FOOT = "foot";
		public const string EFFECT_POS_CHEST = "chest";
		public const string EFFECT_POS_SHIELD = "shield";
		//神勇增加金刚盾特效
		public const string EFFECT_POS_ZARYA_SHIELD = "zaryashield";
		public const string BODY_PART_HEAD = "head";
		public const string BODY_PART_THIGH = "thigh";
		public const string BODY_PART_CALF = "calf";
		public const string BODY_PART_FOOT = "foot";
		public const string BODY_PART_ARM = "arm";
		public const string BODY_PART_HAND = "hand";
		public const string BODY_PART_SPINE = "spine";
		public const string ROLE_MALE = "nan";
		// 男Prefab名
		public const string ROLE_FEMALE = "nv";
		// 女Prefab名
		public const string ROLE_GIRL = "girl";

		// BEGIN team shader 队形颜色材质名
		public const string TEAM_SHADER_CRYSTAL = "crystal";
		/// <summary>
		/// C# string equality is case-sensitive by default, so TEAM_CCGO matches only in its upper
		/// case.
		/// </summary>
		public const int TEAM_1 = 1;
		public const int TEAM_2 = 2;
		public const string TEAM_ASIA = "yazhou";
		public const string TEAM_WESTERN = "oumei";
		public const string TEAM_DMM = "dmm";
		public const string TEAM_CCGO = "CCGO";
		// END team shader
	}

	// GameObject素材名 End
}
