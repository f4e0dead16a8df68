/*
 * Builds and drives a bar that follows a bound transform. Create makes a raycast-transparent
 * object with a "root" child and then adds this component, whose Awake builds a background image
 * and a horizontally filled foreground under root and hides root. Play caches the target and
 * offset, activates the object and starts the per-frame loop; Stop clears the target and
 * deactivates the object.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIHpBar : MonoBehaviour
{
	private bool m_bPlaying = false;

	private Image m_Progress;

	private Vector3 m_OffsetPos;
	private bool m_CanDebug = true;

	#region Show Values
	private float m_UpdateStart;
	private float m_UpdateInterval;
	private float m_ShowTime = 3.40282346638528859E+38F;
	private int m_UpdateTime = -1;
	#endregion

	#region Component
	private GameObject m_Root;
	private Transform m_RootT;
	private Transform mTransCache;
	private Transform m_BindTarget;
	#endregion

	#region Init View
	private Sprite m_HpBg;
	private Sprite m_HpProgress;
	private Sprite m_WarningProgress;
	#endregion

	void Awake()
	{
		mTransCache = transform;
		m_Root = mTransCache.Find ("root").gameObject;    
		m_RootT = m_Root.transform;
		m_Root.TrySetActive (false);
		GameObject hpBarBg = new GameObject("HpBarBg");
		hpBarBg.transform.SetParent(m_RootT);
		hpBarBg.transform.ResetLocal();
		Image hpBarBgImage = hpBarBg.AddComponent<Image>();
		hpBarBgImage.SetSprite(ResourceManager.LoadSprite ("Battle", "life_bar_bg"), "");
		hpBarBgImage.SetNativeSize();
		GameObject hpProgress = new GameObject("Hp");
		hpProgress.transform.SetParent(hpBarBg.transform);
		hpProgress.transform.ResetLocal();
		m_Progress = hpProgress.AddComponent<Image>();
		// Fill origin 0 is the left edge, so lowering fillAmount shrinks the bar toward the left.
		m_Progress.type = Image.Type.Filled;
		m_Progress.fillMethod = Image.FillMethod.Horizontal;
		m_Progress.fillOrigin = 0;
		m_HpProgress = ResourceManager.LoadSprite("Battle", "life_bar_green");
		m_Progress.SetSprite(m_HpProgress, "");
		m_Progress.SetNativeSize();
	}

    public static UIHpBar Create(){
        GameObject obj = new GameObject("UIHpBar");
        UIManager.SetClickEvent(obj, false);
        obj.AddComponent<RectTransform>();

        var cg = obj.AddMissingComponent<CanvasGroup>();
        // With interaction and raycast blocking off, the bar never catches pointer input meant for
        // what lies beneath it.
        cg.interactable = false;
        cg.blocksRaycasts = false;
        
        GameObject root = new GameObject("root");
        root.AddComponent<RectTransform>();
        root.transform.SetParent(obj.transform, false);


        // AddComponent runs Awake at once on an active object, and Awake finds "root", so root
        // must exist before this line.
        UIHpBar bar = obj.AddComponent<UIHpBar>();
        bar.AttachParent();
        return bar;
    }

    public void AttachParent(){
    }

    public void OnPanelBattleCreate(){
        // Removing the listener first makes this handler run once per registration.
        GameDispatcher.RemoveEventListener("ui_create_panel_battle", OnPanelBattleCreate);
        AttachParent();
    }

	public void Play(Transform target, Vector3 offset=new Vector3())
	{
		if (this.gameObject == null) return;
		// These lines refill the caches when Awake has not run yet, as on an inactive object.
		if (mTransCache == null)  mTransCache = transform;
		if (m_Root == null) m_Root = mTransCache.Find("root").gameObject;
		if (m_RootT == null)  m_RootT = m_Root.transform;
		m_OffsetPos = offset;
		m_BindTarget = target;
		gameObject.TrySetActive(true);
		m_bPlaying = true;
	}

	void UpdateMe()
	{ 
		// An interval of zero runs every frame. Otherwise frame time accumulates, and the update
		// runs once the total reaches the interval, then resets to zero and drops the overshoot:
		// with an interval of 0.1 and 0.04-second frames, it runs on the third frame.
		if (m_UpdateInterval == 0 || (m_UpdateStart = m_UpdateStart + Time.deltaTime) >= m_UpdateInterval)
		{
			m_UpdateStart = 0f;
			CheckInfo();
			UpdateInfo();
		}
	}

	void UpdateInfo()
	{ 
	}


	public bool isPlaying
	{
		get
		{
			return m_bPlaying;
		}
	}

	public Vector3 offsetPos
	{
		set
		{
			m_OffsetPos = value;
		}
	}

    #region component
    public void Stop()
	{   
	    // Unity's overloaded equality makes this true for a destroyed component, so Stop returns
	    // early after destruction.
	    if (this == null) return;
		m_bPlaying = false;
		m_UpdateStart = 0f;
		m_BindTarget = null;
		if (gameObject != null)
		{
			gameObject.TrySetActive(false);
		}
	}

	void Update()
	{
		if (m_bPlaying)
		{
			UpdateMe();
		}
	}

	private bool CheckInfo()
	{
		return true;
	}
	#endregion
}
