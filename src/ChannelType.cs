/// <summary>
/// Chat message lists as bit flags (ChatModel keeps one list per flag 1, 2 and 4). The battle's lines share
/// the first list, which the battle panel shows.
/// </summary>
[System.Flags]
public enum ChannelType
{
    World = 1,
    Team = 2,
    Private = 4,
    Fight = World,
}
