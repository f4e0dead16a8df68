/// <summary>
/// The mark of the request a screen last sent and waits on (set before it goes out, so it is in
/// place when the reply arrives).
/// </summary>
public static partial class PlayerDataManager
{
    public static int netCmdMark;

    public static void SetNetCmdMark(int mark)
    {
        netCmdMark = mark;
    }
}
