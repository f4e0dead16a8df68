/*
 * Samples connection quality every half second and prompts the player to reconnect. A TCP score
 * rises by 2 for each sample with ping of 1000 or more, falls by 1 otherwise, is clamped to 0–30,
 * and opens a reconnect window at 30. In battle, a UDP ping above 9998 counts as a failure; after
 * the first failure, later ones count only when more than 10 seconds have passed since the last.
 * Three failures request a UDP reconnect. Six failures, or a window left open past 20 seconds,
 * show the reconnect prompt.
 */
using GameLogic;


/// <summary>
/// 网络管理
/// </summary>

public class GameNetManager
{
    /// <summary>
    /// Each constructor sets this; a second construction logs an error and replaces the first.
    /// </summary>
    public static GameNetManager singleton;
    public GameNetManager()
    {
        if (singleton != null)
            Logger.Error("GameNetManager is a singleton", null);
        singleton = this;
        Init();
    }

    public static int TCPping = 0;
    private static int m_netscore = 0;
    public static int netscore
    {
        get { return m_netscore; }
    }
    /// <summary>
    /// Seconds since the last sample; a sample runs once this exceeds 0.5.
    /// </summary>
    public float flickTime = 0;
    public float startTime = 0;
    /// <summary>
    /// Time the reconnect window opened; the prompt shows once 20 seconds pass with beginReconect
    /// still set.
    /// </summary>
    public float reconnectStartTime = 0;

    /// <summary>
    /// Time of the last counted UDP failure; 0 means none has been counted yet.
    /// </summary>
    public float udpReconnectStartTime = 0;

    public float udpReconnectTime = 4;

    /// <summary>
    /// Count of UDP failures; it resets whenever ping drops below 9998.
    /// </summary>
    public float udpTime = 0;

    /// <summary>
    /// Static flag for an open reconnect window; while it is set, UDP failures are not counted.
    /// </summary>
    public static bool beginReconect = false;
    public void Init()
    {
        TCPping = platform_event.GetPing();
        startTime = UnityEngine.Time.timeSinceLevelLoad;
        flickTime = 0;
        m_netscore = 0;
    }

    public void ResetUdpTime()
    {
        udpReconnectStartTime = 0f;
        udpTime = 0f;
    }

    public void Update()
    {
        flickTime = UnityEngine.Time.timeSinceLevelLoad - startTime;//startTime不能清掉 这个是用来计算打点频率
        if (flickTime > 0.5)
        {
            flickTime = 0;
            startTime = UnityEngine.Time.timeSinceLevelLoad;//startTime不能清掉 这个是用来计算打点频率
            //tcp
            TCPping = platform_event.GetTCPping();
            if (TCPping >= 1000)
                m_netscore += 2;
            else
                m_netscore -= 1;
            // Checked before the clamp: 15 slow samples in a row starting from 0 reach 30 and open
            // the window.
            if (m_netscore >= 30 && !beginReconect)
            {
                beginReconect = true;
                reconnectStartTime = UnityEngine.Time.timeSinceLevelLoad;
            }
            if (m_netscore > 30)
                m_netscore = 30;
            if (m_netscore < 0)
                m_netscore = 0;

            //udp
            if (Singleton<UDPping>.Instance.ping > 9998 && UIManager.IsBattle() && !beginReconect)
            {
                if (udpReconnectStartTime == 0)
                {
                    beginReconect = true;
                    reconnectStartTime = UnityEngine.Time.timeSinceLevelLoad;

                    udpReconnectStartTime = UnityEngine.Time.timeSinceLevelLoad;
                    ++udpTime;
                }
                else if (UnityEngine.Time.timeSinceLevelLoad - udpReconnectStartTime > 10)
                {
                    beginReconect = true;
                    reconnectStartTime = UnityEngine.Time.timeSinceLevelLoad;

                    udpReconnectStartTime = UnityEngine.Time.timeSinceLevelLoad;
                    ++udpTime;
                }
            }
            // A ping of exactly 9998 neither counts as a failure nor resets the count.
            if (Singleton<UDPping>.Instance.ping < 9998)
            {
                ResetUdpTime();
            }

            // The UDP reconnect request repeats on each sample while the count stays at three or
            // more.
            if (udpTime >= 3)
            {
                platform_event.UDPReconnectReq(false);
            }

            if (udpTime >= 6)
            {
                TipReconect();
            }

            if (beginReconect && reconnectStartTime != 0 && UnityEngine.Time.timeSinceLevelLoad - reconnectStartTime > 20)
            {
                TipReconect();
            }
        }
    }

    void TipReconect()
    {
        beginReconect = false;
        string tiptext = string.Format("Poor network connection. Attempt to reconnect");
        // Clears the UDP failure count once it reaches six so the six-failure prompt does not repeat on every sample.
        if (udpTime >= 6)
            udpTime = 0;
        UIManager.ShowTipPanel(tiptext, ReconectAnyway, null, false, false, "Reconnect", null, 0f, 0, null);
    }

    void ReconectAnyway()
    {
        NetClient.Reconnect();
        beginReconect = false;
        m_netscore = 0;
        // A zero start time makes the next Update sample at once.
        startTime = 0;
    }
}
