/// <summary>
/// The GM panel's network log switches; they turn NetClient's send and receive logs on and off.
/// </summary>
public static class ClientSocket
{
    public static bool IsShowNetLog
    {
        get { return NetClient.ShowSendLog; }
        set { NetClient.ShowSendLog = value; }
    }

    public static bool IsShowTocDetail
    {
        get { return NetClient.ShowRecvLog; }
        set { NetClient.ShowRecvLog = value; }
    }
}
