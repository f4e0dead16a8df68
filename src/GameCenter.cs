/// <summary>
/// Shared game services as some screens reach them: the player's role data and the chat
/// forwarding into the chat lists (ChatHandler) and the battle (WorldManager).
/// </summary>
internal static class GameCenter
{
    public static readonly ChatMgr chatMgr = new ChatMgr();

    public static RoleData playerMod
    {
        get { return PlayerSystem.roleData; }
    }

    internal class ChatMgr
    {
        /// <summary>A quick-chat command from a player in the battle.</summary>
        public void OnReceivedCommand(toc_fight_chat proto)
        {
            졶.WorldManager.OnChat(proto);
        }

        public void FecherChatMsg(GameRoleData from, string msg)
        {
            졶.ChatHandler.sendChatMsgToLocal(from, msg);
        }

        public void FecherChatMsg(p_team_player_info from, string msg)
        {
            졶.ChatHandler.sendChatMsgToLocal(from, msg);
        }

        public void FecherChatMsg(p_player_info from, string msg)
        {
            졶.ChatHandler.sendChatMsgToLocal(from, msg);
        }
    }
}
