/*
 * Carries a list of rule strings on a scene object, empty by default.
 */
using UnityEngine;

public class SceneItemInfo: MonoBehaviour {
	public string[] GameRules = new string[0];

}
