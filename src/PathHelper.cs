/*
 * Builds resource path strings by joining fixed folder names with a scene id or an asset name;
 * nothing here checks that the asset exists. Scene entries follow the map_<id> pattern, and
 * per-scene assets sit under Scenes/map_<id>/. The base location comes from
 * PathUtils.HeadReadPath.
 */
using UnityEngine;


public class PathHelper {

	/// <summary>
	/// URL of the files shipped with the package, ending with '/'.
	/// </summary>
	public static string GetBasePath()
	{
		return PathUtils.HeadReadPath;
	}

	public static string GetBattleSceneName(int iSceneID)
	{
		// For id 3 this returns map_3.
		string scenePath = "map_" + iSceneID;
		return scenePath;
	}

	public static string GetBattleScenePath(int iSceneID){
		// For id 3 this returns map_3/map_3, a file with the folder's own name inside that folder.
		string scenePath = "map_" + iSceneID + "/map_" + iSceneID;
		return scenePath;
	}

	public static string GetEmptyScenePath()
	{		
		return "Empty";
	}
	
	public static string GetScenePrefabName(int iSceneID)
	{
		string scenePrefabName = "map_" + iSceneID + "_prefab";
		return scenePrefabName;
	}
	
	public static string GetScenePrefabPath(int iSceneID)
	{
		string scenePath = "map_" + iSceneID;
		// Reuses GetScenePrefabName so both methods produce the same name. For id 3 the result is
		// Scenes/map_3/map_3_prefab.
		string scenePrefabName = PathHelper.GetScenePrefabName(iSceneID);
		string scenePrefabPath = "Scenes/" + scenePath + "/" + scenePrefabName;
		return scenePrefabPath;
	}
	
	public static string GetLightMapPath(int iSceneID)
	{
		string scenePath = "map_" + iSceneID;
		string lightMapName = scenePath;
		// For id 3 this returns Scenes/map_3/map_3_lightmap.
		string testSceneLightMapPath = "Scenes/" + scenePath + "/" + lightMapName + "_lightmap";		
		return testSceneLightMapPath;	
	}

	public static string GetLightProbePath(int iSceneID, string lightProbe)
	{
		string scenePath = "map_" + iSceneID;
		// The caller supplies the file name. For id 3 and probes, this returns
		// Scenes/map_3/probes.
		string testSceneLightmapDataPath = "Scenes/" + scenePath + "/" + lightProbe;
		return testSceneLightmapDataPath;	
	}	
	
	public static string GetRolePrefabPath(string strRoleName)
	{
		// String concatenation treats null as empty, so a null name returns just Roles/, and the
		// other name-based helpers behave the same way.
		string rolePrefabPath = "Roles/" + strRoleName;
		return rolePrefabPath;
	}
	
	public static string GetDmmPrefabPath(string strDmmName)
	{
		string dmmPrefabPath = "SceneItem/" + strDmmName;
		return dmmPrefabPath;
	}

	public static string GetRoleAnimatorControllerPath(string strAniCtrl){
		string controllerPath = "Roles/AnimatorController/" + strAniCtrl;
		return controllerPath;
	}
	
	public static string GetWeaponPrefabPath(string strPrefab){
		string prefabPath = "Weapons/" + strPrefab;
		return prefabPath;
	}
	
	public static string GetWeaponAni(string strAni){
		// Animation names get a weapon@ prefix, so attack becomes
		// Weapons/WeaponsAnimation/weapon@attack.
		string aniPath = "Weapons/WeaponsAnimation/weapon@" + strAni;
		return aniPath;
	}

	public static string GetEffectPrefabPath(string id){
		string prefabPath = "Effect/" + id;
		return prefabPath;
	}

	public static string GetAudioClipPath(string strName){
		string clipPath = "Sounds/" + strName;
		return clipPath;
	}

	public static string GetCameraAni(string strAniName){
		string aniPath = "CameraAni/" + strAniName;
		return aniPath;
	}

    /// <summary>
    /// 获取预置路径
    /// </summary>
	public static string GetWidgetPath(string strPrefab){
		string aniPath = "Widgets/" + strPrefab;
		return aniPath;
	}

	public static string GetOccupyPointPath() {
		// Takes no parameter and sits in the same Effect folder that GetEffectPrefabPath uses.
		string widgetPath = "Effect/OccupyPoint";
        return widgetPath;
	}

	public static string GetBloodBagModelPath (string modelName) {		
		string widgetPath = "Model/" + modelName;
		return widgetPath;
	}

}
