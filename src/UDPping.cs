/*
 * Estimates ping from the last ten sent packet ids. SendUDP stamps send times into a ring buffer,
 * Receive stamps reply times, and Update averages the round trips once per second. Init must run
 * before the other methods, because it creates the arrays.
 */
using UnityEngine;

public class UDPping : Singleton<UDPping>
{
    private const int MAX_UDP_COUNT = 10;
    private const float TIME_SPAN = 1.0f;

    private float m_timespan;
    private uint[] UDP_id;
    private float[] UDP_sendTime;    // 发送时间
    private float[] UDP_recvTime;    // 接受时间
    private int m_UDP_count;
	private float m_ping;
	
	public void Init() {
        UDP_id = new uint[MAX_UDP_COUNT];
        UDP_sendTime = new float[MAX_UDP_COUNT];
        UDP_recvTime = new float[MAX_UDP_COUNT];
        for (int i = 0; i < MAX_UDP_COUNT; ++i) {
            UDP_sendTime[i] = 0;
            // Seeds each slot with a 0.03 s round trip, so ping reads 0.03 until real sends
            // replace the slots.
            UDP_recvTime[i] = 0.03f;
        }
        m_timespan = 0;
        m_UDP_count = 0;
		m_ping = 0;
	}

	public float ping{
		get{
			return m_ping;        
		}
	}
	
	public void SendUDP(uint id) {
        if (BattleDataCenter.singleton.gameState == GameState.Over) return;

        UDP_id[m_UDP_count] = id;
        UDP_sendTime[m_UDP_count] = Time.timeSinceLevelLoad;
        // -1 marks the slot as awaiting a reply and keeps it out of the average; the eleventh send
        // overwrites the oldest slot.
        UDP_recvTime[m_UDP_count] = -1.0f;
        m_UDP_count = (m_UDP_count + 1) % MAX_UDP_COUNT;
    }
	
	public void Receive(uint id) {
        for (int i = 0; i < UDP_id.Length; ++i) {
            // The first slot with a matching id takes the time, so a reused id updates the lower
            // index.
            if (UDP_id[i] == id) {
                UDP_recvTime[i] = Time.timeSinceLevelLoad;
                break;
            }
        }
	}

    public void Update()
    {
        if (Time.time - m_timespan >= TIME_SPAN) {
            m_timespan = Time.time;

            float total = 0.0f;
            int count = 0;
            for (int i = 0; i < UDP_sendTime.Length; ++i) {
                if (UDP_recvTime[i] > 0) {
                    ++count;
                    total += UDP_recvTime[i] - UDP_sendTime[i];
                }
            }
			// E.g. replies after 0.05 s and 0.07 s give 0.06; with no answered slots the value is
			// 9999.999.
			m_ping = count > 0 ? total/count : 9999.999f;
        }
    }
}
