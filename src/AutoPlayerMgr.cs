/// <summary>
/// Auto-play (the client playing by itself). Nothing in this client starts it, so it reports not playing
/// until something sets it going.
/// </summary>
public class AutoPlayerMgr
{
    public static readonly AutoPlayerMgr Instance = new AutoPlayerMgr();

    private bool m_isPlay;

    public bool isPlay()
    {
        return m_isPlay;
    }
}
