/*
 * Base class for server-placed scene items. Init records the uid, item id, position and owner and
 * looks up the config row. It then either loads the model asynchronously (once, only in an
 * initialized battle scene, and not after release) or, when an object already exists, moves it and
 * runs OnInit again. The load callback parents the object under the hero's scene-camera target,
 * plays the configured sound and effect, then calls OnInit. Release only sets flags; Destory also
 * destroys the object, and a load that finishes after either one cleans up instead of setting up.
 */
using Assets.Scripts.Game;
using UnityEngine;
using DG.Tweening;

//场景物体之“吃了进去不掉落”，比如蓝条，血包，地上的金币之类的。
public class SSceneItemBase
{
    //要加载的资源，资源在配表里面
    protected GameObject m_go;
    protected Transform m_transform;
    protected ConfigSSceneItemLine m_itemCfg;
    protected Vector3 m_worldPos;
    protected string m_modelPath;
    //延迟加载模型
    protected bool m_startLoad;
    protected bool m_released;
    private bool m_destroyed;
    protected bool isInited;
    protected bool m_update;

    protected int m_uid;
    protected int m_itemId;
    protected float m_cd;
    protected int m_ownerId;     //谁扔的，

    public virtual void ReloadRes()
    {
        Init();
    }

    public virtual void Init(int uid, int itemId, Vector3 pos, int ownerId)
    {
        m_released = false;
        m_destroyed = false;

        m_uid = uid;
        m_itemId = itemId;
        m_worldPos = pos;
        m_ownerId = ownerId;

        // With no config row the item stays without a model, and the loader is not started.
        m_itemCfg = ConfigManager.GetConfig<ConfigSSceneItem>().GetLine(itemId);
        if (m_itemCfg == null)
        {
            return;
        }
        m_modelPath = m_itemCfg.ItemModel;
        if (m_go == null)
        {
            Init();
        }
        else
        {
            SetTransform();
            OnInit();
        }
    }

    void Init()
    {
        if (m_startLoad || !졶.SceneManager.singleton.m_isInitBattleScene || m_released)
        {
            return;
        }
        m_startLoad = true;
        // An empty model path gets a bare GameObject, so positioning, effects and subclass setup
        // still have a transform.
        if (m_modelPath.IsNullOrEmpty())
        {
            OnLoadResEnd(new GameObject("sceneitem"), 0);
            return;
        }
        ResourceManager.LoadBattlePrefab(m_modelPath, OnLoadResEnd);
    }

    void OnLoadResEnd(GameObject go, uint serialID)
    {
        if (go == null)
        {
            Logger.Warning("SceneItem LoadRes go is null, " + m_modelPath);
            return;
        }
        m_go = go;
        m_transform = go.transform;
        m_transform.SetParent(HeroMain.singleton.modelUnit.sceneCameraTarget);
        // A released item keeps the loaded object unless it was destroyed too, in which case the
        // object is destroyed here.
        if (m_released)
        {
            Release();
            if (m_destroyed)
            {
                GameObject.Destroy(go);
                m_go = null;
                m_transform = null;
            }
            return;
        }

        if (!string.IsNullOrEmpty(m_itemCfg.SkillSound))
        {
            // For this one item id, the sound plays only when the main hero is the owner.
            if (m_itemCfg.ItemId == 1006)
            {
                if (HeroMain.singleton != null && m_ownerId == HeroMain.singleton.id)
                    SoundManager.Instance.PlaySoundFx(m_go, m_itemCfg.SkillSound);
            }
            else
            {
                SoundManager.Instance.PlaySoundFx(m_go, m_itemCfg.SkillSound);
            }
        }

        SetTransform();
        PlayItemEffect();
        OnInit();
        m_update = true;
    }
    void PlayItemEffect()
    {
        if (!m_itemCfg.Effect.IsNullOrEmpty())
        {
           // The effect path is adjusted by the owner id before the effect is fetched.
           string effectPath= StringEx.ExGetCampEffect(m_itemCfg.Effect,m_ownerId);
           SEffect tempEffect = SEffectManager.singleton.GetEffect<SEffect>(effectPath);
            tempEffect.Init(m_transform, Vector3.zero, Space.Self);
            tempEffect.Play();
        }
    }

    public virtual void Release()
    {
        m_released = true;
        m_update = false;
        isInited = false;
    }

    public virtual void Destory()
    {
        Release();
        m_destroyed = true;
        GameObject.Destroy(m_go);
        m_go = null;
    }
    void SetTransform()
    {
        // Sets the world position, which keeps the item at the server position under its new
        // parent.
        m_transform.position = m_worldPos;
    }
    public Transform transform
    {
        get { return m_transform; }
    }
    protected virtual void OnInit()
    {
        isInited = true;
    }

    public virtual void UpdateCD(int cd)
    {
        m_cd = cd;
    }
    public virtual void Update()
    {

    }
}
