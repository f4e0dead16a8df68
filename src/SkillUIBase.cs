/*
 * Base lifecycle for battle skill widgets: Init records the prefab path, listens for the battle UI
 * load and loads the prefab at once if the battle panel already exists. Show and Release may come
 * before the asynchronous load finishes, so the load callback applies the stored visibility or
 * destroys a late instance.
 */
using System;
using UnityEngine;

public class SkillUIBase : IManager
{
    protected BasePanel m_basePanel;

    protected string m_uiPrefabPath;
    protected GameObject m_uiGO;

    protected bool m_show;
    protected bool m_released;
    protected bool m_resLoading;

    public virtual void Init(string uiPrefabPath )
    {
        m_uiPrefabPath = uiPrefabPath;
        AddOrRemoveEventListeners(true);
        m_basePanel = UIManager.GetBattlePanel();
        // Without a battle panel, loading waits for the ui_onloaded_battle_ui event.
        if (m_basePanel != null)
            LoadUIPrefab();
    }

    public virtual void Release()
    {
        AddOrRemoveEventListeners(false);
        if (m_uiGO != null)
            UnityEngine.Object.Destroy(m_uiGO);
        m_released = true;
    }

    public  virtual  void Reset()
    {

    }

    public virtual void Update()
    {

    }

    public virtual void Show(bool val)
    {
        m_show = val;
        if (m_uiGO != null)
            m_uiGO.TrySetActive(m_show);
    }

    protected void AddOrRemoveEventListeners(bool val)
    {
        GameDispatcher.AddOrRemoveEventListener("ui_onloaded_battle_ui", OnLoadedBattleUI, val);
    }

    protected virtual void OnLoadedBattleUI()
    {
        m_basePanel = UIManager.GetBattlePanel() as PanelSBattle;   // 注意这里不会一直刷新
        // Loads only if no instance exists yet, so repeated battle UI events do not duplicate the
        // widget.
        if (m_basePanel != null && m_uiGO == null)
        {
            this.LoadUIPrefab();
        }
    }

    protected virtual void LoadUIPrefab()
    {
        // Blocks a second request while one is pending.
        if ( m_resLoading)
            return;
        m_resLoading = true;
        ResourceManager.LoadUI(m_uiPrefabPath,OnLoadedUIPrefab, false);
    }

    protected virtual void OnLoadedUIPrefab(GameObject uiGO)
    {
        if (m_released)
        {
            UnityEngine.Object.Destroy ( uiGO );
            return;
        }
        m_resLoading = false;
        m_uiGO = uiGO;
        m_uiGO.TrySetActive(m_show);
    }

    public virtual bool isShow
    {
        get { return m_show; }
    }
}
