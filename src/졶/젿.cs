namespace 졶
{
	/// <summary>
	/// Red bubble counts under the names the obfuscated code uses; the store is
	/// GameCore.BubbleManager.
	/// </summary>
	internal static class 젿
	{
		public static void 졶(string key, int num, bool dispatch)
		{
			GameCore.BubbleManager.SetBubble(key, num, dispatch);
		}

		public static void 졶(string key, bool show, bool dispatch)
		{
			GameCore.BubbleManager.SetBubble(key, show, dispatch);
		}

		public static int 졶(string key)
		{
			return GameCore.BubbleManager.GetBubbleNum(key);
		}

		public static bool 졟(string key)
		{
			return GameCore.BubbleManager.HasBubble(key);
		}
	}
}
