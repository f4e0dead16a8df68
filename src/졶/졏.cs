namespace 졶
{
	/// <summary>
	/// Hook calls under the name the obfuscated code uses; the hooks are HookManager's.
	/// </summary>
	internal static class 졏
	{
		public static bool 졶(HookType type, int flag, params object[] args)
		{
			return HookManager.Call(type, flag, args);
		}
	}
}
