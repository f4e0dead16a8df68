/*
 * Base class for screen markers that follow a world target. Awake caches the transform, turns the
 * object on and calls the Init() hook that subclasses override. The public Init(target, offset)
 * then moves the marker under one shared Canvas object and resets its local transform. Subclasses
 * place themselves each frame in Update.
 */
using UnityEngine;

public class CrossWallUIBase : MonoBehaviour
{
    /** 父节点 */
    protected static GameObject crossWallParent;
	protected Transform mainHero;
	protected Transform m_target;
	protected Transform m_tran;
	protected Vector3 m_offset;
	protected float m_lastHitTime;
	protected HeroBase m_hero;

    // Use this for initialization
    void Awake ()
	{
		m_tran = transform;
		m_tran.gameObject.TrySetActive(true);
		Init ();
	}

    /// <summary>
    /// The parent is created on the first call and reused by every marker after that, so all
    /// markers share one Canvas whose world camera is the UI camera.
    /// </summary>
    protected static GameObject GetCrossWallParent()
    {
        //提供一个父节点，让头顶信息位置比较固定
        if (crossWallParent == null)
        {
            crossWallParent = new GameObject("crossWallParent");
            crossWallParent.AddComponent<Canvas>().worldCamera = UIManager.m_uiCamera;
            crossWallParent.layer = SGameSetting.LAYER_VALUE_UI;
        }
        return crossWallParent;
    }

    public virtual void  Init(Transform target,Vector3 offset)
	{
		m_target = target;
		m_offset =  offset;
		// Reparenting comes before the local position is set, so the offset is measured from the
		// shared parent.
		m_tran.SetParent(GetCrossWallParent().transform);
		m_tran.localPosition = m_offset;
		m_tran.gameObject.layer = SGameSetting.LAYER_VALUE_UI;
		m_tran.localScale = new Vector3 (0.02f, 0.02f, 0.02f);
		m_tran.localRotation = Quaternion.identity;
	}

	public virtual void Destory()
	{
		Object.Destroy(gameObject);
	}

	protected virtual void Init()
	{
	}

	protected virtual void Update()
	{
	}

    public virtual void SetHeroData(HeroBase hero)
    {
        m_hero = hero;
    }
}
