/*
 * A scene item with a cooldown. While cd is above zero the main model is hidden and a second,
 * cooldown prefab is shown. Update counts cd down to zero and re-applies that swap every frame.
 * UpdateCD from the server resets cd and re-enables the cooldown object.
 */
using UnityEngine;
using Assets.Scripts.Game;

//可使用的物件：蓝条或者血包或者buff物品
public class SSceneBloodBag : SSceneItemBase
{
    //冷却时间有关的变量
   protected GameObject m_cdGo;           //冷却时间的图片模型
   protected Transform m_cdTran;
    string m_prefabCd;

    bool InCoolDownTime()
    {
        return m_cd > 0;
    }

    public override void Update()
    {
        base.Update();
        // Clamped at zero; for example, a cd of 0.01 with a 0.016 s frame becomes 0.
        m_cd -= UnityEngine.Time.deltaTime;
        if (m_cd < 0)
        {
            m_cd = 0;
        }
        RefreshByCDType();
    }

    public override void Init(int uid, int itemId, Vector3 pos, int ownerId)
    {
        base.Init(uid, itemId, pos, ownerId);
        if (m_itemCfg != null)
        {
            m_prefabCd = m_itemCfg.CDModel;
            if (m_cdGo == null)
            {
                Init();
            }
        }
    }
    public override void ReloadRes()
    {
        base.ReloadRes();
        Init();
    }

    /// <summary>
    /// Has no once-only guard, so each call starts a load; CreateCallback destroys any older
    /// cooldown object before keeping the new one.
    /// </summary>
    void Init()
    {
        if (!졶.SceneManager.singleton.m_isInitBattleScene || m_released)
        {
            return;
        }
        ResourceManager.LoadBattlePrefab(m_prefabCd, CreateCallback);
    }

    //万事俱备，资源已经加载完成了
    protected override void OnInit()
    {
        base.OnInit();
        // The int cast drops the fraction, so a cd of 2.7 becomes 2.
        UpdateCD((int)m_cd);
        RefreshByCDType();
    }

    void RefreshByCDType()
    {
        if (InCoolDownTime())
        {
            if (m_go != null)
            {
                m_go.TrySetActive(false);
            }
            if (m_cdGo != null)
            {
                m_cdGo.TrySetActive(true);
            }
        }
        else
        {
            if (m_go != null)
            {
                m_go.TrySetActive(true);
            }
            if (m_cdGo != null)
            {
                m_cdGo.TrySetActive(false);
            }
        }
    }
    public override void UpdateCD(int cd)
    {
        base.UpdateCD(cd);
        m_cd = cd;
        if (m_cdGo != null)
        {
            // Deactivating and then activating makes the cooldown object run its enable callbacks
            // again.
            m_cdGo.TrySetActive(false);
            m_cdGo.TrySetActive(true);
        }
    }
    public override void Destory()
    {
        GameObject.Destroy(m_cdGo);
        m_cdGo = null;
        base.Destory();
    }
    void CreateCallback(GameObject go, uint serialID)
    {
        if (go != null)
        {

            // A load finishing after release is destroyed at once.
            if (m_released)
            {
                GameObject.Destroy(go);
                return;
            }
            if (m_cdGo != null)
            {
                GameObject.Destroy(m_cdGo);
            }
            m_cdGo = go;
            m_cdTran = go.transform;
            //进入到equip的sceneCamera scene下跟随相机
            m_cdTran.SetParent(HeroMain.singleton.modelUnit.sceneCameraTarget);
            m_cdTran.position = m_worldPos;

            // The child named huan02, if present, gets a MonoBillBoard component.
            Transform trans = m_cdTran.Find("huan02");
            if (trans)
            {
                ExtendFuncHelper.AddMissingComponent<MonoBillBoard>(trans.gameObject);
            }
        }
    }
}
