/*
 * A pooled world drop. Init stores the server uid, drop ID, position and config row. On first use
 * it starts an async prefab load; a reused object instead has its trigger and event component
 * enabled again. Once the object exists, it is placed at the server position raised by the config
 * Height, rotated, given a trigger sphere of the config Radius and the effect paired with its
 * model, then announced with "dropsys_add_drop". Update counts down ValidTime and shows the
 * through-wall billboard on its first tick after launch; IsDeactive reports expiry. Release hides
 * the visuals but keeps the object for reuse, and Destory also destroys it.
 */
using UnityEngine;
using Assets.Scripts.Game;
using DG.Tweening;

//掉落物品
public class SDropItem
{


    protected GameObject m_go;
    protected Transform m_transform;
    Transform m_parentTrans;
    protected SphereCollider m_collider;

    //保存下配置表格内容
    ConfigDropItemLine m_dropItemConfigLine;

    public int uID { get { return m_uID; } }
    private int m_uID;
    public int dropID { get { return m_dropID; } }
    private int m_dropID;
    Vector3 m_pos;
    string m_modelPath;
    public bool isMoving;
    public bool isInited;
    public ConfigDropItemLine dropItemConfigLine { get { return m_dropItemConfigLine; } }
    public GameObject gameObject { get { return m_go; } }

    /// <summary>
    /// Resets the released flag and the blink timer so a pooled instance starts over, and takes a
    /// fresh ValidTime from the config row on every call.
    /// </summary>
    public void Init(int uID, int dropID, Vector3 pos, string modePath, ConfigDropItemLine dropConfigLine)
    {
        this.m_uID = uID;
        m_dropID = dropID;
        m_pos = pos;
        m_modelPath = modePath;
        m_dropItemConfigLine = dropConfigLine;
        m_validTime = dropConfigLine.ValidTime;
        m_released = false;
        m_blinkingTime = 0;

        // A null object means no load has finished yet. If a load is still pending, the load guard
        // in Init() returns and the pending callback finishes the setup.
        if (m_go == null)
        {
            Init();
        }
        else
        {
            if (m_go.GetComponent<SDropItemEvent>() != null)
            {
                m_go.GetComponent<SDropItemEvent>().enabled = true;
            }
            // A reused object may lack a collider, so one is added lazily with the config radius.
            if (m_collider == null)
            {
                m_collider = m_go.AddComponent<SphereCollider>();
                m_collider.isTrigger = true;
                m_collider.radius = m_dropItemConfigLine.Radius;
            }
            m_collider.enabled = true;

            SetTransform();
            PlayDropEffect();
            OnInit();
            // Makes the next Update show the through-wall billboard once.
            launching = true;

        }
    }

    /// <summary>
    /// Releases first so the effect, the billboard and the listeners are removed before the
    /// GameObjects are destroyed.
    /// </summary>
    public void Destory()
    {
        Release();
        GameObject.Destroy(m_go);
        GameObject.Destroy(m_throughTheWall);
        m_throughTheWall = null;
        m_go = null;
    }

    public void Release()
    {

        // A load that finishes after this flag is set releases the item instead of setting it up.
        m_released = true;
        launching = false;
        isInited = false;

        RemoveLookAtEffect();
        RefreshThroughTheWallBillboard(false);
        // When the object and the main hero both exist, this copies the hero model's local
        // position onto the object.
        RefreshModel();

        if (m_go != null && m_go.GetComponent<SDropItemEvent>() != null)
        {
            m_go.GetComponent<SDropItemEvent>().enabled = false;
        }

        GameDispatcher.RemoveEventListener("mainplayer_init_done", OnMainPlayerInit);
        GameDispatcher.RemoveEventListener<int>("game_switch_camera_to_partner", OnSwitchPartnerCamera);
    }

    public bool enabled
    {
        set { if (m_collider != null) m_collider.enabled = value; }
    }


    public Vector3 scene_pos { get { return m_pos; } }
    public bool released { get { return m_released; } }


    //延迟加载模型
    bool m_loadStart;
    bool m_released;

    public void ReloadRes()
    {
        Init();
    }

    void Init()
    {
        // Loads at most once per instance, only after the battle scene has been initialized, and
        // not after release. The manager calls ReloadRes after scene load to retry skipped loads.
        if (m_loadStart || !졶.SceneManager.singleton.m_isInitBattleScene || m_released)
        {
            return;
        }
        m_loadStart = true;
        ResourceManager.LoadBattlePrefab(m_modelPath, OnDropPrefabLoadFin);
    }

    /// <summary>
    /// The loaded object is kept even when the item was released meanwhile, so a later Destory can
    /// still remove it.
    /// </summary>
    void OnDropPrefabLoadFin(GameObject go, uint serialID)
    {
        m_go = go;
        m_transform = go.transform;
        if (m_released)
        {
            Release();
            return;
        }
        SphereCollider collider = m_go.AddComponent<SphereCollider>();
        collider.isTrigger = true;
        collider.radius = m_dropItemConfigLine.Radius;
        collider.enabled = true;
        m_collider = collider;
        SetTransform();
        PlayDropEffect();
        OnInit();
        launching = true;
    }


    void SetTransform()
    {
        // The object is detached first, so localPosition equals world position and adding Height
        // raises it in world space. For example, a server y of 2.05 with Height 0.5 gives 2.55.
        m_transform.parent = null;
        // The server position is the scene position; the config height is then added on
        // top.
        m_transform.position = m_pos;
        m_transform.localPosition += new Vector3(0, dropItemConfigLine.Height, 0);
        // Rotation is applied only when the row gives at least three Euler values.
        if (dropItemConfigLine.EulerAngles.Length >= 3)
        {
            m_transform.eulerAngles = new Vector3()
            {
                x = dropItemConfigLine.EulerAngles[0],
                y = dropItemConfigLine.EulerAngles[1],
                z = dropItemConfigLine.EulerAngles[2]
            };
        }
    }

    void OnInit()
    {
        isInited = true;
        GameDispatcher.Dispatch("dropsys_add_drop", uID);
    }
    /// <summary>
    /// Linear search of the config camps: true on the first match, false when the list is empty or
    /// has no match.
    /// </summary>
    public bool canPickup(int camp)
    {
        bool canPickup = false;
        for (int i = 0; i < m_dropItemConfigLine.Camps.Length; i++)
        {
            if (m_dropItemConfigLine.Camps[i] == camp)
            {
                canPickup = true;
                break;
            }
        }
        return canPickup;
    }

    /// <summary>
    /// The effect is chosen by the index of this model path in ModePath. For example, a model
    /// matching ModePath[1] uses Effect[1] when Effect has at least 2 entries, and gets no effect
    /// when it has only 1.
    /// </summary>
    void PlayDropEffect()
    {
        int fullResIndex = -1;
        for (int i = 0; i < dropItemConfigLine.ModePath.Length; i++)
        {
            if (m_modelPath == dropItemConfigLine.ModePath[i])
            {
                fullResIndex = i;
                break;
            }
        }
        if (fullResIndex >= 0 && dropItemConfigLine.Effect.Length >= fullResIndex + 1)
        {
            string effect = dropItemConfigLine.Effect[fullResIndex];
            if (!effect.IsNullOrEmpty())
            {
                // Removes any earlier effect so only one stays attached.
                RemoveLookAtEffect();
                SEffect tempEffect = SEffectManager.singleton.GetEffect<SEffect>(effect);
                lookAtEffect = tempEffect;
                tempEffect.Init(m_transform, Vector3.zero, Space.Self);
                tempEffect.Play();
            }
        }
    }
    /// <summary>
    /// Replays the drop effect once the main player is ready, unless the item was released.
    /// </summary>
    void OnMainPlayerInit()
    {
        if (released)
        {
            return;
        }
        GameDispatcher.RemoveEventListener("mainplayer_attach_scene_camera", OnMainPlayerInit);
        PlayDropEffect();
    }
    void OnSwitchPartnerCamera(int id)
    {
        if (released)
        {
            return;
        }
        GameDispatcher.RemoveEventListener<int>("game_switch_camera_to_partner", OnSwitchPartnerCamera);
        PlayDropEffect();
    }

    protected SEffect lookAtEffect = null;
    void RemoveLookAtEffect()
    {
        if (lookAtEffect != null)
        {
            SEffectManager.singleton.Reclaim(lookAtEffect);
            lookAtEffect = null;
        }
    }

    void RefreshModel()
    {
        if (m_go != null && HeroMain.singleton != null)
        {
            m_transform.localPosition = HeroMain.singleton.modelUnit.transform.localPosition;
        }
    }
    //存活时间控制
    float m_validTime = 0.0f;

    //闪动计时
    float m_blinkingTime = 0.0f;
    /// <summary>
    /// Does nothing once ValidTime is used up; the manager then sees IsDeactive and pools the item.
    /// </summary>
    public void Update()
    {
        if(m_validTime <= 0.0f)
        {
            return;
        }
        m_validTime -=  UnityEngine.Time.deltaTime;
        if (launching && m_dropItemConfigLine != null)
        {
            // Cleared so the billboard is shown once per Init.
            launching = false;
            RefreshThroughTheWallBillboard(true);
        }
        if (m_throughTheWall != null)
        {
            // Restamps the blink time every 3 seconds while a billboard exists.
            if (Time.time - m_blinkingTime >= 3f)
            {
                m_blinkingTime = Time.time;
            }
        }
    }

    private bool launching;

    UIThroughTheWall m_throughTheWall;

    /// <summary>
    /// Config defaults: a zero LogoScale becomes one, a visible range of zero or less becomes
    /// unlimited, and a zero LogoOffSet becomes 1.2 units up.
    /// </summary>
    void RefreshThroughTheWallBillboard(bool show)
    {
        if (show)
        {
            string logoName = m_dropItemConfigLine.LogoName;
            if (m_throughTheWall == null)
            {
                m_throughTheWall = UIThroughTheWall.createUI();
            }
            float visibleRange = SGlobalConfig.gameSetting.MapIconVisibleRange;
            ThroughTheWallProp prop = new ThroughTheWallProp()
            {
                imgProp = new RectTransformProp()
                {
                    scale = m_dropItemConfigLine.LogoScale != Vector3.zero ? m_dropItemConfigLine.LogoScale : Vector3.one
                },
                starLevel = m_dropItemConfigLine.LogoStarLevel,
                starPos = new Vector2(0, -22),
                distance = visibleRange <= 0 ? float.MaxValue : visibleRange
            };
            Vector3 offset = m_dropItemConfigLine.LogoOffSet != Vector3.zero ? m_dropItemConfigLine.LogoOffSet : new Vector3(0, 1.2f, 0);
            m_throughTheWall.play("Battle", logoName, m_go.transform, offset, prop);
        }
        else if (m_throughTheWall != null)
        {
            m_throughTheWall.stop();
        }
    }

    /// <summary>
    /// True once ValidTime reaches zero or below, which includes a row whose ValidTime is 0 or less
    /// from the start.
    /// </summary>
    public bool IsDeactive()
    {
        if (m_validTime <= 0.0f)
        {
            return true;
        }
        return false;
    }

}
