/// <summary>
/// Chat channels, numbered as the server's toc_player_chat_msg.channel (see ChatHandler): 1 world
/// (local server), 3 friend, 4 private, 7 legion, 8 loudspeaker, 9 system, 10 room, 11 small
/// loudspeaker, 100 cross server, 101 corps team.
/// </summary>
public enum CHAT_CHANNEL
{
    CC_LOCALSERVER = 1,
    CC_CORPS = 2,
    CC_FRIEND = 3,
    CC_PRIVATE = 4,
    CC_TEAM = 5,
    CC_FIGHT = 6,
    CC_LEGION = 7,
    CC_LABA = 8,
    CC_ROOM = 10,
    CC_SMALL_LABA = 11,
    CC_CRSSERVER = 100,
    CC_CORPS_TEAM = 101,
}
