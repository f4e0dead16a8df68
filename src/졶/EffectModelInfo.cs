/*
 * Plain data holder pairing an integer model ID with a prefab name.
 */
using UnityEngine;

namespace 졶
{
	public class EffectModelInfo
	{
		public int modelID;

		public string prefabName;
	}
}
