/// <summary>
/// A player record built by the team screens for chat; the chat lists' record (졶.젘).
/// </summary>
public class p_friend : 졶.젘
{
}
