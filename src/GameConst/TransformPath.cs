using UnityEngine;

namespace GameConst
{
	/// <summary>Transform路径</summary>
	public class TransformPath
	{
		// GameObject或Transform名 Begin
		public const string EMPTY 	= "Empty";			// 空节点
		public const string COLLIDER_GROUP	= "ColliderGroup";	// 碰撞组
		// Obj3D Begin
		// 建筑物Transform路径 Begin
		public const string BUILDING_ROOT = "Scene/Building";
		// 建筑Group
		public const string LIGHT_ROOT = "Scene/LightGroup";
		// 光Group
		public const string SCENE_ITEM_ROOT = "Scene/SceneItem";
		// 悬挂物Group
		public const string EFFECT_ROOT = "Scene/Effect";
		// 特效Group
		public const string BUNKER_ROOT = "Scene/Building/Bunkers";
		// 地堡建筑Root
		// 建筑物Transform路径 End
		public const string BOMB_POINT_ROOT = "Config/BombPoint";
		// 炸弹放置点Transform root
		// 购买点(备用) Begin
		public const string BUYPOINT_GUN = "Config/BuyPoint/GunPoint";

		public const string BUYPOINT_BUFF = "Config/BuyPoint/BuffPoint";

		public const string BUYPOINT_BULLET = "Config/BuyPoint/BulletPoint";
		// 购买点(备用) End
		// 购买点Transform路径 Begin
		public const string BUYPOINT_ROOT2 = "Config/BuyPoint/BuffPoint1";
		public const string BUYPOINT_ROOT3 = "Config/BuyPoint/BulletPoint1";
		// 购买点Transform路径 End
		// 交通物Transform路径 Begin
		public const string DIRECTION_ROOT = "Config/Direction";
		// 方向路线
		// 交通物Transform路径 End
		// ColliderGroup下节点名 Begin
		public const string COLLIDER_BUILDING = "ColliderGroup/building";
		/// <summary>
		/// Nested under the building collider node, so renaming "building" breaks both paths.
		/// </summary>
		public const string COLLIDER_BUNKERS = "ColliderGroup/building/bunkers";
		public const string COLLIDER_AIRWALL = "ColliderGroup/airwall";
		public const string COLLIDER_LADDER = "ColliderGroup/ladder";

		/// <summary>
		/// Holds lethal areas, which are matched to the DeathBox layer in SGameSetting.
		/// </summary>
		public const string COLLIDER_DEATHBOX = "ColliderGroup/deathbox";
		//致死区域 毒蘑菇 激光等
		public const string COLLIDER_SPRING = "ColliderGroup/spring";
		// ColliderGroup下节点名 End
	}
}
