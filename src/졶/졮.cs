using System.Collections.Generic;

namespace 졶
{
	/// <summary>
	/// Chat calls under the names the obfuscated code uses; the chat lists are ChatHandler's.
	/// </summary>
	internal static class 졮
	{
		/// <summary>Ids of friends with unread messages.</summary>
		public static List<long> 졫좆
		{
			get { return ChatHandler.recentlyFriend; }
		}

		/// <summary>Shows a message in the local chat as if the server had sent it.</summary>
		public static void 졶(string msg, CHAT_CHANNEL channel, string name)
		{
			ChatHandler.sendChatMsgToLocal(msg, channel, name);
		}
	}
}
