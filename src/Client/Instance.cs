namespace Client
{
    /// <summary>
    /// The running client as the corps code reaches it (Client.Instance): its chat sender.
    /// </summary>
    internal static class Instance
    {
        public static readonly ChatManager CurChatManager = new ChatManager();

        internal class ChatManager
        {
            /// <summary>Sends a chat message to a channel (no private target).</summary>
            public void SendChat(string msg, CHAT_CHANNEL channel)
            {
                졶.ChatHandler.sendChatMsg((int)channel, 0L, msg);
            }
        }
    }
}
