/*
 * Base for dropped pickup items. Init stores the item data, then either loads the prefab
 * asynchronously, finishing setup in _OnLoadModelComplet, or reuses the object it already holds.
 * Both paths place the object, play its effect, dispatch DROPSYS_ADD_DROP with the uid and arm the
 * through-the-wall indicator for the next Update. Release parks the object at the scene's hidden
 * position and switches off its effect, indicator and item event component, keeping the object for
 * a later Init. Destory also destroys the object and indicator. Update counts the lifetime down
 * from ValidTime, and IsDeactive reports when it has run out.
 */
using System;
using UnityEngine;
public class SDropBase
{
    #region 私有成员
    GameObject m_gameObject;
    Transform m_transform;
    Transform m_targetTransform;
    SphereCollider m_sphereCollider;
    SEffect m_effect;
    ConfigDropItemLine m_dropItemConfigLine;
    int m_uid;
    int m_dropId;
    Vector3 m_scene_pos;
    string m_modePath;
    float m_destroyTime;
    float m_enableTime;
    bool m_updateShowingThroughTheWall = false;
    bool m_released;
    public bool isMoving;
    public bool isInited;
    UIThroughTheWall m_throughTheWall;
    #endregion
    #region 初始化及释放
    public virtual void Init(int uID,int dropID,Vector3 pos, string modePath, ConfigDropItemLine dropConfigLine)
    {
        m_uid = uID;
        m_dropId = dropID;
        m_scene_pos = pos;
        m_modePath = modePath;
        m_dropItemConfigLine = dropConfigLine;
        m_destroyTime = dropConfigLine.ValidTime;
        // Clearing m_released lets an item parked by Release be initialised again.
        m_released = false;
        m_enableTime = 0;
        // On reuse the trigger collider already exists, so it and the event component are only
        // re-enabled.
        if (m_gameObject == null)
        {
            _OnLoadResource();
            return;
        }
        if (m_gameObject.GetComponent<SDropItemEvent>() != null)
            m_gameObject.GetComponent<SDropItemEvent>().enabled = true;
        if (m_sphereCollider != null)
            m_sphereCollider.enabled = true;
        _OnInitDropObjectTransform();
        _OnComputeHeight();
        _Init();
        m_updateShowingThroughTheWall = true;
    }
    /// <summary>
    /// 在道具销毁的时候调用，负责隐藏所有道具对象，以及销毁其他资源
    /// </summary>
    public virtual void Destory()
    {
        Release();
        // Release runs first, so the effect is reclaimed and listeners are removed before the
        // object is destroyed.
        UnityEngine.Object.Destroy(m_gameObject);
        UnityEngine.Object.Destroy(m_throughTheWall);
        m_throughTheWall = null;
        m_gameObject = null;
    }

    /// <summary>
    /// 在道具被拾取后调用，只需要隐藏所有道具对象，用于动画播放，如果不需要动画，可以直接调用Destory()
    /// </summary>
    public virtual void Release()
    {
        m_released = true;
        m_updateShowingThroughTheWall = false;
        isInited = false;
        _OnReleaseEffect();
        _OnSetShowingThroughTheWallPanelEnable(false);
        // The object is moved to the hidden spawn position rather than deactivated.
        _OnReseDropTransform();
        if (m_gameObject != null && m_gameObject.GetComponent<SDropItemEvent>() != null)
            m_gameObject.GetComponent<SDropItemEvent>().enabled = false;

        GameDispatcher.RemoveEventListener("mainplayer_init_done", _OnMainplayerInitDone);
        GameDispatcher.RemoveEventListener<int>("game_switch_camera_to_partner", _OnPartnerDifference);
    }

    public void ReloadRes()
    {
        _OnLoadResource();
    }
    #endregion
    #region 加载资源及初始化，都需要设置对象初始化信息
    void _OnLoadResource()
    {
        // The flag is set once and stays true, so each instance requests its prefab at most once,
        // and ReloadRes returns early after that. Loading is also skipped before the battle scene
        // is ready or after Release.
        if (m_loadingFlag == true)
            return;
        if (!졶.SceneManager.singleton.m_isInitBattleScene || m_released)
            return;
        m_loadingFlag = true;
        ResourceManager.LoadBattlePrefab(m_modePath, _OnLoadModelComplet, EResType.Battle);
    }

    void _OnInitDropObjectTransform()
    {
        // Detaching first makes localPosition the world position, so Height raises the item above
        // the drop point: (10, 0, 5) with Height 0.5 gives (10, 0.5, 5). Rotation is applied only
        // when at least three Euler values are configured.
        m_transform.parent = null;
        m_transform.position = m_scene_pos;
        m_transform.localPosition += new Vector3(0, m_dropItemConfigLine.Height, 0);
        if (m_dropItemConfigLine.EulerAngles.Length >= 3)
        {
            m_transform.eulerAngles = new Vector3() { x = m_dropItemConfigLine.EulerAngles[0], y = m_dropItemConfigLine.EulerAngles[1], z = m_dropItemConfigLine.EulerAngles[2] };
        }
    }

    void _Init()
    {
        isInited = true;
        GameDispatcher.Dispatch<int>(EventEnum.DROPSYS_ADD_DROP, uID);
    }
    #endregion

    //播放道具特效
    void _OnComputeHeight()
    {
        // Finds this item's model path in ModePath and plays the effect at the same index in
        // Effect. No match, a shorter Effect array or an empty name plays nothing. Example:
        // ModePath [a, b], Effect [e] and path b give i = 1, and since Length 1 < 2 the method
        // returns.
        int i = -1;
        for (int j = 0; j < this.dropItemConfigLine.ModePath.Length; ++j)
        {
            if (m_modePath == this.dropItemConfigLine.ModePath[j])
            {
                i = j;
                break;
            }
        }

        if (i < 0 || this.dropItemConfigLine.Effect.Length < i+1)
            return;

        string effectName = this.dropItemConfigLine.Effect[i];
        if (ExtendFuncHelper.IsNullOrEmpty(effectName))
            return;

        // Any previous effect is reclaimed first, so the item holds at most one.
        _OnReleaseEffect();
        SEffect effect = SEffectManager.singleton.GetEffect<SEffect>(effectName);
        m_effect = effect;
        effect.Init(m_transform, Vector3.zero, Space.Self, 0);//摆正角度
        effect.Play();
    }
    //监听mainplayer初始化完毕事件
    void _OnMainplayerInitDone()
    {
        if (m_released)
            return;
        GameDispatcher.RemoveEventListener("mainplayer_attach_scene_camera", _OnMainplayerInitDone);
        _OnComputeHeight();
    }

    void _OnPartnerDifference(int parnert)
    {
        if (m_released)
            return;
        // One-shot: the listener is removed before the effect is replayed.
        GameDispatcher.RemoveEventListener<int>("game_switch_camera_to_partner", _OnPartnerDifference);
        _OnComputeHeight();

    }

    void _OnReleaseEffect()
    {
        if (m_effect != null)
        {
            SEffectManager.singleton.Reclaim(m_effect);
            m_effect = null;
        }
    }

    void _OnReseDropTransform()
    {
        if (m_gameObject != null && 졶.SceneManager.singleton!=null)
        {
            m_transform.localPosition = 졶.SceneManager.singleton.m_bornAreaHiddenPos;
        }
    }

    #region 获取数据及当前状态修改
    public int uID { get { return m_uid; } }
    public int dropID { get { return m_dropId; } }
    public ConfigDropItemLine dropItemConfigLine { get { return m_dropItemConfigLine; } }
    public GameObject gameObject {
        get { return m_gameObject; }
    }
    /// <summary>
    /// Toggles only the trigger collider, and does nothing before the prefab has loaded.
    /// </summary>
    public bool enabled {
        set {
            if (m_sphereCollider != null)
                m_sphereCollider.enabled = value;
        }
    }
    public Vector3 scene_pos { get { return m_scene_pos; } }
    public bool released { get { return m_released; } }
    
    /// <summary>
    /// 每个道具需要重写这个方法，使物体在战斗逻辑中自己被持续调用
    /// </summary>
    public virtual void Update()
    {
        // Once the lifetime is used up, Update returns at once. ValidTime 30 makes IsDeactive true
        // after 30 seconds of Update calls; a ValidTime of zero or less counts as expired from the
        // start.
        if (m_destroyTime <= 0) return;
        m_destroyTime -= Time.deltaTime;
        if (m_updateShowingThroughTheWall && m_dropItemConfigLine != null)
        {
            // The flag makes the indicator start once, on the first Update after setup.
            m_updateShowingThroughTheWall = false;
            _OnSetShowingThroughTheWallPanelEnable(true);
        }
        if (m_throughTheWall != null && (Time.time - m_enableTime) >= 3f)
        {
            m_enableTime = Time.time;
        }
    }
    #endregion

    void _OnSetShowingThroughTheWallPanelEnable(bool enable)
    {
        if (enable)
        {
            string modelPath = m_dropItemConfigLine.LogoName;
            if (m_throughTheWall == null)
                m_throughTheWall = UIThroughTheWall.createUI();
            // Config defaults: a zero LogoScale means unit scale, a visible range of zero or less
            // means no distance limit, and a zero LogoOffSet means 1.2 above the item.
            ThroughTheWallProp prop = new ThroughTheWallProp()
            {
                imgProp = new RectTransformProp()
                {
                    scale = m_dropItemConfigLine.LogoScale != Vector3.zero ? m_dropItemConfigLine.LogoScale : Vector3.one,
                },
                starLevel = m_dropItemConfigLine.LogoStarLevel,
                starPos = new Vector2(0, -22),
                distance = SGlobalConfig.gameSetting.MapIconVisibleRange <= 0 ? float.MaxValue : SGlobalConfig.gameSetting.MapIconVisibleRange,
            };
            m_throughTheWall.play("Battle", modelPath, m_gameObject.transform, 
                m_dropItemConfigLine.LogoOffSet != Vector3.zero ? m_dropItemConfigLine.LogoOffSet : new Vector3(0, 1.2f, 0), prop);
        }
        else if (m_throughTheWall != null)
        {
            // Disabling only stops the indicator; it is kept for the next enable and destroyed by
            // Destory.
            m_throughTheWall.stop();
        }
    }

    /// <summary>
    /// 判断道具能否拾取，SDropMan统一管理所有的道具，它会调用这个方法来确定当前道具能否被拾取，以及被谁拾取
    /// </summary>
    /// <param name="camp">
    /// 
    /// 0 -- 中立，可以被所有战队拾取
    /// 1 -- 红色战队，可以被红色战队拾取
    /// 2 -- 蓝色战队，可以被蓝色战队拾取
    /// </param>
    /// <returns></returns>
    public bool canPickup(int camp)
    {
        // Returns true only when camp appears in the config's Camps list; an empty list lets no
        // camp pick the item up.
        bool found = false;
        for (int i = 0; i < m_dropItemConfigLine.Camps.Length; ++i)
        {
            if (m_dropItemConfigLine.Camps[i] == camp)
            {
                found = true;
                break;
            }
        }
        return found;
    }

    /// <summary>
    /// 判断道具是否到时间
    /// </summary>
    public bool IsDeactive()
    {
        if (m_destroyTime <= 0)
            return true;
        return false;
    }

    #region 道具加载
    bool m_loadingFlag = false;
    void _OnLoadModelComplet(GameObject obj, uint resID)
    {
        m_gameObject = obj;
        m_transform = obj.transform;
        // If Release ran during loading, the object is kept but parked with its event component
        // disabled, and no collider is added.
        if (m_released)
        {
            Release();
            return;
        }
        SphereCollider collider = m_gameObject.AddComponent<SphereCollider>();
        collider.isTrigger = true;
        collider.radius = m_dropItemConfigLine.Radius;
        collider.enabled = true;
        m_sphereCollider = collider;
        _OnInitDropObjectTransform();
        _OnComputeHeight();
        _Init();
        m_updateShowingThroughTheWall = true;
    }
    #endregion
    /// <summary>
    /// 获取道具的种类
    /// </summary>
    public virtual SDropItemType DropItemType
    {
        get
        {
            return SDropItemType.Empty;
        }
    }
};
