/// <summary>
/// The logged-in player's mail: asks the server for the mail list after login.
/// </summary>
public static class MailManager
{
    public static void RequestMailData()
    {
        NetClient.Send(new tos_player_mail_list { page = 1 });
    }

    /// <summary>
    /// Gifts go to friends only.
    /// </summary>
    public static bool CanSendGift(long playerId)
    {
        return FriendModel.IsFriend(playerId);
    }
}
