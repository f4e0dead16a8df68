/*
 * Shakes a UI element around the rest point given to Init. Shake arms a countdown, and each Update
 * at least 0.02 seconds after the last move sends the anchored position to the opposite side of
 * that point by a shrinking offset, then snaps it back when the countdown ends. The countdown
 * drops once per frame rather than once per tick, so the real length depends on frame rate.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShakeControl : MonoBehaviour {

	private RectTransform m_rectTransform;
	private float m_timeCounter;
	private int m_cycleCounter;
	private int m_cycleCount;
	private float m_amplitude;
	private float m_tickTimespan;
	private Vector2 m_orgPoint;
	
	void Awake(){
		m_rectTransform = GetComponent<RectTransform>();
	}

	public void Init(Vector3 initPos){
		m_orgPoint = initPos;
	}
	
	void Update () {
		if (m_cycleCounter > 0) {
			m_cycleCounter--;
			if(m_cycleCounter == 0 || Time.time - m_timeCounter >= m_tickTimespan){
				m_timeCounter = Time.time;
				Vector2 pos = m_rectTransform.anchoredPosition;
				if (m_cycleCounter != 0){
					pos.x = m_orgPoint.x + (pos.x >= m_orgPoint.x ? -m_amplitude : m_amplitude) * (1.0f * m_cycleCounter / m_cycleCount);
					pos.y = m_orgPoint.y + (pos.y >= m_orgPoint.y ? -m_amplitude : m_amplitude) * (1.0f * m_cycleCounter / m_cycleCount);
				}
				else {
					pos = m_orgPoint;
				}
				m_rectTransform.anchoredPosition = pos;
			}
		}
	}
	
	public void Shake(float duration = 0.3f, float amplitude = 5.0f){
		// Truncation means a duration under 0.02 gives zero cycles and no shake at all.
		Play(((int)(duration / 0.02f)), amplitude, 0.02f);
	}
	
	private void Play(int cycleCount, float amplitude, float tickTimespan){
		m_timeCounter = Time.time;
		m_cycleCounter = cycleCount;
		m_cycleCount = cycleCount;
		m_amplitude = amplitude;
		m_tickTimespan = tickTimespan;
	}

}
