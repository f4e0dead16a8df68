/*
 * Base for head-top widgets that float above a target in world space. Awake creates the shared
 * "headParent" Canvas object once, then calls Init, which records the hit time and turns the
 * widget on. Init(target, offset) moves the widget under that Canvas. Each Update places it above
 * the target, or above the hero's position when the hero is dead. It faces the scene camera's
 * rotation and scales with camera distance and field of view. HideGoByTime hides enemy widgets two
 * seconds after the last hit, and UpdateLastHitTime shows them again.
 */
using UnityEngine;

public class HeadBase : MonoBehaviour {
    /** 父节点 */
    protected static GameObject headParent;
	protected Transform mainHero;
	protected Transform m_target;
	protected Transform m_tran;
	protected Vector3 m_offset;
	protected HeroBase m_hero;
	protected float m_lastHitTime;
	protected Vector3 m_deathOffet = Vector3.zero;

    /// <summary>
    /// Camera distance is divided by factor to get the widget's scale.
    /// </summary>
    public float factor = 1200f;
    /** 基于距离的偏移修正的因子 */
    public float offsetFactor = 20f;
    /** 允许的最大最小距离 */
    public float max_dis = 600f;
    /// <summary>
    /// Camera distance is clamped to this range before scaling.
    /// </summary>
    public float min_dis = 3f;

    public void UpdateLastHitTime()
	{
		m_lastHitTime = Time.timeSinceLevelLoad;
		if (m_tran != null)
		{
			m_tran.gameObject.TrySetActive (true);
		}
	}

    public virtual void SetHeroData(HeroBase hero)
    {
        m_hero = hero;
    }

    public void HideGoByTime()
	{
        // Enemy markers hide 2 seconds after the last hit unless the client plays by itself;
        // friendly ones stay shown.
        if (Time.timeSinceLevelLoad - m_lastHitTime >= 2 && m_hero != null && BattleDataCenter.singleton != null &&
	        m_hero.heroData.camp != BattleDataCenter.singleton.heroMainCamp && !AutoPlayerMgr.Instance.isPlay() && m_tran != null)
		{
			m_tran.gameObject.TrySetActive (false);
		}
	}

	// Use this for initialization
	void Awake ()
	{
        //提供一个父节点，让头顶信息位置比较固定
		if (headParent == null) 
        {
            headParent = new GameObject("headParent");
            headParent.AddComponent<Canvas>().worldCamera = UIManager.m_uiCamera;
        }
        m_tran = transform;
        Init();
    }


    public virtual void Show(bool show)
	{
        if (this.gameObject != null)
        {
            this.gameObject.TrySetActive(show);
        }
	}

	public bool IsShow()
	{
		return gameObject.activeSelf;
    }

    protected virtual void Init()
	{
        UpdateLastHitTime();
    }
	public virtual void SetTextColor (Color color)
	{

	}
	public virtual void Init(Transform target, Vector3 offset)
	{
        m_target = target;
		m_offset =  offset;
        m_tran.SetParent(headParent.transform);
        m_tran.localPosition = m_offset;
		
        m_tran.gameObject.layer = SGameSetting.LAYER_VALUE_UI;
        m_tran.localScale = new Vector3 (0.01f, 0.01f, 0.01f);
		m_tran.localRotation = Quaternion.identity;
	}

	protected virtual void Update()
	{
		if (m_target == null || CameraManager.singleton == null) 
		{
			return;
		}
		float dis = Vector3.Distance (CameraManager.singleton.transform.position, m_target.position);
		if (dis > max_dis) 
		{
			dis = max_dis;
		} 
		else if (dis < min_dis) 
		{
			dis = min_dis;
		}
		// Example: a target 24 units away gives a scale of 24 / 1200 = 0.02. Anything past 600
		// stays at 600 / 1200 = 0.5.
		float scale = dis / factor;

        // 宽高比缩放
        scale = scale * CameraManager.singleton.fieldOfView / SGlobalConfig.gameSetting.SceneCameraFOV;

        // m_hero must be set with SetHeroData before an Update that has a target, because this
        // line reads m_hero.heroData.alive. The lift of scale * 43 keeps the gap in step with the
        // widget's size; at 0.02 it is 0.86 units.
        m_tran.position = (m_hero.heroData.alive ? m_target.position : m_hero.position) + m_offset
			+ new Vector3 (0, scale * 43, 0) + m_deathOffet;
		m_tran.rotation = CameraManager.singleton.camera.transform.rotation;

		m_tran.localScale = new Vector3 (scale, scale, scale);
	}

	public virtual void Destory()
	{
        m_hero = null;
        m_tran = null;
        m_target = null;
        // Clearing the static parent means the next Awake of any head widget creates a new
        // headParent object.
        headParent = null;
        Object.Destroy (this.gameObject);
	}
}
