/*
 * Records each child particle system's start size and speed once in Awake, then rescales them by
 * the system's world x scale in Start and whenever m_update is set.
 */
using UnityEngine;

public class ParticleScaler : MonoBehaviour {

	private class ParticleFlexibleSize {
		public float sizeMax;
		public float speedMax;
	}

	private ParticleFlexibleSize[] mPFArr;
	private ParticleSystem[] particles;

	public bool m_update;

	void Awake() {
		particles = GetComponentsInChildren <ParticleSystem> ();
		mPFArr = new ParticleFlexibleSize[particles.Length];
		for (int i = 0; i < particles.Length; i++) {
			ParticleFlexibleSize p = new ParticleFlexibleSize();
			p.sizeMax = particles[i].startSize;
			p.speedMax = particles[i].startSpeed;
			mPFArr[i] = p;		
		}
		
	}
	// Use this for initialization
	void Start () {
		UpdateScale ();	
	}
	
	// Update is called once per frame
	void Update () {
		if (m_update) {
			// The flag is cleared first, so setting it once triggers a single rescale.
			m_update = false;
			UpdateScale();		
		}
	}

	public void UpdateScale() {
		if (particles == null) {
			return;
		}
		
		for (int i = 0; i < particles.Length; i++) {
			// Only the x component of lossyScale is used, so y and z scaling are ignored; for
			// example, a recorded size of 2 at lossyScale.x 0.5 gives startSize 1.
			float sc = particles[i].transform.lossyScale.x;		
			particles[i].startSize =  mPFArr[i].sizeMax * sc;
			particles[i].startSpeed = mPFArr[i].speedMax * sc;
		}	
	}
}
