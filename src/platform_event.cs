/// <summary>
/// Network figures and requests of the platform layer, answered by the network client (NetClient).
/// </summary>
public static class platform_event
{
    /// <summary>
    /// Round trip in ms of the last answered request.
    /// </summary>
    public static int GetPing()
    {
        return NetClient.netWorkDelay;
    }

    /// <summary>
    /// Round trip in ms of the last reply of the connection.
    /// </summary>
    public static int GetTCPping()
    {
        return NetClient.curNetWorkDelay;
    }

    /// <summary>
    /// Re-opens the battle channel: the connection is reconnected when it is down, or always
    /// with force.
    /// </summary>
    public static void UDPReconnectReq(bool force)
    {
        if (force || !NetClient.IsConnected())
        {
            NetClient.Reconnect();
        }
    }
}
