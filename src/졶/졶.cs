using UnityEngine;

namespace 졶
{
	/// <summary>
	/// Smallest stand-in for the obfuscated anti-cheat reporter: it decodes nothing. my() reports a
	/// failed check: it logs it and sends the code, the detail and both flags to the server.
	/// </summary>
	internal static class 졶
	{
		public static void my(AntiCheatErrorCode code, string detail, bool flag1, bool flag2)
		{
			Debug.LogError("AntiCheat " + code + ": " + detail);
			NetClient.Send(new tos_player_log_misc
			{
				log_n1 = (int)code,
				log_n2 = (flag1 ? 1 : 0) | (flag2 ? 2 : 0),
				log_s1 = detail
			});
		}
	}
}
