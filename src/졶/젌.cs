using UnityEngine;

namespace 졶
{
	/// <summary>
	/// Floating tips under the names the obfuscated code uses; the tips are UIKit.TipsManager's.
	/// </summary>
	internal class 젌
	{
		private static 젌 s_instance = new 젌();

		public static 젌 졶()
		{
			return s_instance;
		}

		public void 졶(string text, Vector4 position, Vector2 scale, int maxPending, float duration)
		{
			UIKit.TipsManager.Instance.ShowTips(text, position, scale, maxPending, duration);
		}
	}
}
