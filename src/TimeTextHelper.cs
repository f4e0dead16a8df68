/// <summary>
/// Link handler of the activity time texts (MotionText): a clicked link runs as the chat's special
/// commands do (e.g. "link|URL" opens the address).
/// </summary>
public static class TimeTextHelper
{
    public static void RemoveLocalTime(string link)
    {
        global::졶.ChatHandler.DoSpecialCommand(link);
    }
}
