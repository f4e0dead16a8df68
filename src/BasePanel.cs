using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base of every screen. A panel names its prefab and the resources it needs in its
/// constructor; the first ShowPanel loads them through ResourceManager, instantiates the prefab
/// under the given layer, and runs Init and InitEvent once; every show then runs OnShow and every
/// hide OnHide. Views (AddView) are panels shown inside this one; child panels (AddChildPanel)
/// hide with it. Event listeners added through AddEventListener and the panel's Toc_ handlers
/// live as long as the panel.
/// </summary>
public abstract class BasePanel
{
    public GameObject m_go;
    public Transform m_tran;
    public object[] m_params;
    /// <summary>
    /// The views of this panel that are loaded (UIManager updates them with the panel).
    /// </summary>
    public List<BasePanel> m_viewList = new List<BasePanel>();

    /// <summary>
    /// Whether the panel gets a GraphicRaycaster of its own so its controls take clicks.
    /// </summary>
    protected bool m_isCreateRayCaster = true;

    /// <summary>
    /// Whether the panel's own canvas, where its prefab holds one, draws pixel-perfect.
    /// </summary>
    protected bool m_pixelPrefect = true;

    private string m_panelPrefabPath;
    private List<ResourceItem> m_preLoadRes = new List<ResourceItem>();
    private List<Type> m_preLoadPanels = new List<Type>();
    private List<BasePanel> m_views = new List<BasePanel>();
    /// <summary>
    /// The views that were open when the panel hid; they show again with it.
    /// </summary>
    private List<BasePanel> m_hiddenViews = new List<BasePanel>();
    private List<BasePanel> m_childPanels = new List<BasePanel>();
    private List<Action> m_removeListeners = new List<Action>();
    /// <summary>
    /// The panel's event listeners are off while it is hidden and on again when it shows.
    /// </summary>
    private List<Action> m_addListeners = new List<Action>();
    private bool m_listening = true;
    private BasePanel m_parentPanel;
    private Transform m_parentLayer;
    private GameObject m_mask;
    private bool m_addMask;
    private float m_maskAlpha = 0.5f;
    private Action m_onShown;
    private bool m_loading;
    private bool m_inited;
    private bool m_showing;
    private bool m_dontDestroyOnLoad;
    private bool m_enableMouseEvent = true;

    /// <summary>
    /// Kept by UIManager.DestroyAllPanel (across scene loads).
    /// </summary>
    public bool DontDestroyOnLoad
    {
        get { return m_dontDestroyOnLoad; }
        set { m_dontDestroyOnLoad = value; }
    }

    public BasePanel ParentPanel
    {
        get { return m_parentPanel; }
    }

    public Transform transform
    {
        get { return m_tran; }
    }

    public GameObject gameObject
    {
        get { return m_go; }
    }

    /// <summary>
    /// The opacity of the whole panel (CanvasGroup.alpha); 1 before the panel is loaded.
    /// </summary>
    public float Alpha
    {
        get { return m_go != null ? m_go.AddMissingComponent<CanvasGroup>().alpha : 1f; }
        set
        {
            if (m_go != null)
            {
                m_go.AddMissingComponent<CanvasGroup>().alpha = value;
            }
        }
    }

    /// <summary>
    /// Whether the panel takes clicks (CanvasGroup.blocksRaycasts).
    /// </summary>
    public bool EnableMouseEvent
    {
        get { return m_enableMouseEvent; }
        set
        {
            m_enableMouseEvent = value;
            if (m_go != null)
            {
                UIManager.SetClickEvent(m_go, value);
            }
        }
    }

    /// <summary>
    /// The logged-in player's data.
    /// </summary>
    protected RoleData m_player
    {
        get { return PlayerSystem.roleData; }
    }

    public abstract void Init();
    public abstract void InitEvent();
    public abstract void OnShow();
    public abstract void OnHide();
    public abstract void OnBack();
    public abstract void OnDestroy();
    public abstract void Update();

    protected void SetPanelPrefabPath(string path)
    {
        m_panelPrefabPath = path;
    }

    protected void AddPreLoadRes(string path, EResType type, int tags = 0)
    {
        for (int i = 0; i < m_preLoadRes.Count; i++)
        {
            if (m_preLoadRes[i].Path == path)
            {
                return;
            }
        }
        m_preLoadRes.Add(new ResourceItem(path, type, tags));
    }

    /// <summary>The resources the panel loads before it opens.</summary>
    public List<ResourceItem> GetPreloadRes()
    {
        return m_preLoadRes;
    }

    /// <summary>
    /// The resources of panel T load once this panel is up, so T opens at once later.
    /// </summary>
    protected void AddPreLoadPanel<T>() where T : BasePanel, new()
    {
        if (!m_preLoadPanels.Contains(typeof(T)))
        {
            m_preLoadPanels.Add(typeof(T));
        }
    }

    /// <summary>
    /// The child at path under the panel.
    /// </summary>
    protected Transform find(string path)
    {
        return m_tran.Find(path);
    }

    public void SetParams(object[] @params)
    {
        m_params = @params;
    }

    /// <summary>
    /// Whether at least count params were given.
    /// </summary>
    public bool HasParams(int count = 1)
    {
        return m_params != null && m_params.Length >= count;
    }

    public bool IsInited()
    {
        return m_inited;
    }

    public bool IsOpen()
    {
        return m_inited && m_showing && m_go != null && m_go.activeSelf;
    }

    /// <summary>
    /// Whether the panel was asked to show and not hidden since, loaded yet or not.
    /// </summary>
    public bool IsOpenLogic()
    {
        return m_showing;
    }

    public void SetParent(BasePanel parent)
    {
        m_parentPanel = parent;
    }

    public void AddChildPanel(BasePanel child)
    {
        if (child != null && child != this && !m_childPanels.Contains(child))
        {
            m_childPanels.Add(child);
        }
    }

    /// <summary>
    /// Shows the panel under parent (null: where it was), loading it first if needed; showing an
    /// open panel brings it to the front and runs OnShow again. addMask puts a dark layer of
    /// maskAlpha behind it; onShown runs after OnShow. The pop and fade tweens are cosmetic, so
    /// the panel appears at once.
    /// </summary>
    public void ShowPanel(Transform parent = null, bool addMask = false, Action onShown = null, float maskAlpha = 0.5f, bool tween = true, bool tweenAlpha = false)
    {
        if (parent != null)
        {
            m_parentLayer = parent;
            if (m_tran != null && m_tran.parent != parent)
            {
                m_tran.SetParent(parent, false);
            }
        }
        m_addMask = addMask;
        m_maskAlpha = maskAlpha;
        m_onShown = onShown;
        m_showing = true;
        if (m_inited)
        {
            DoShow();
        }
        else if (!m_loading)
        {
            LoadPanel();
        }
    }

    public virtual void HidePanel()
    {
        // A view hidden while its panel is hidden stays hidden when the panel shows again.
        if (m_parentPanel != null)
        {
            m_parentPanel.m_hiddenViews.Remove(this);
        }
        if (!m_showing)
        {
            return;
        }
        m_showing = false;
        for (int i = 0; i < m_childPanels.Count; i++)
        {
            m_childPanels[i].HidePanel();
        }
        for (int i = 0; i < m_views.Count; i++)
        {
            bool open = m_views[i].IsOpenLogic();
            m_views[i].HidePanel();
            if (open)
            {
                m_hiddenViews.Add(m_views[i]);
            }
        }
        if (!m_inited)
        {
            return;
        }
        if (m_mask != null)
        {
            m_mask.SetActive(false);
        }
        m_go.SetActive(false);
        m_removeListeners.ForEach(remove => remove());
        m_listening = false;
        OnHide();
    }

    public void DestroyPanel()
    {
        HidePanel();
        for (int i = 0; i < m_views.Count; i++)
        {
            m_views[i].DestroyPanel();
        }
        m_views.Clear();
        m_hiddenViews.Clear();
        m_viewList.Clear();
        m_childPanels.Clear();
        for (int i = 0; i < m_removeListeners.Count; i++)
        {
            m_removeListeners[i]();
        }
        m_removeListeners.Clear();
        m_addListeners.Clear();
        m_listening = true;
        NetHandlerRegistry.Unregister(this);
        if (m_inited)
        {
            OnDestroy();
        }
        if (m_mask != null)
        {
            UnityEngine.Object.Destroy(m_mask);
            m_mask = null;
        }
        if (m_go != null)
        {
            UnityEngine.Object.Destroy(m_go);
        }
        m_go = null;
        m_tran = null;
        m_inited = false;
        if (m_parentPanel != null)
        {
            m_parentPanel.m_viewList.Remove(this);
        }
        m_loading = false;
    }

    /// <summary>
    /// Creates a view of type T inside this panel; show it with ShowView.
    /// </summary>
    public T AddView<T>() where T : BasePanel, new()
    {
        T view = new T();
        view.SetParent(this);
        m_views.Add(view);
        return view;
    }

    /// <summary>
    /// Shows a view of this panel under the panel's own transform; an open view runs OnShow
    /// again only with reShow.
    /// </summary>
    public virtual void ShowView(BasePanel view, object[] @params = null, bool reShow = false)
    {
        if (view == null)
        {
            return;
        }
        view.SetParams(@params);
        if (view.IsOpen())
        {
            if (reShow)
            {
                view.OnShow();
            }
            return;
        }
        view.ShowPanel(m_tran);
    }

    public void AddEventListener(string eventName, EventCallback callBack)
    {
        GameDispatcher.AddEventListener(eventName, callBack);
        m_addListeners.Add(() => GameDispatcher.AddEventListener(eventName, callBack));
        m_removeListeners.Add(() => GameDispatcher.RemoveEventListener(eventName, callBack));
    }

    public void RemoveEventListener(string eventName, EventCallback callBack)
    {
        GameDispatcher.RemoveEventListener(eventName, callBack);
    }

    public void AddEventListener<T>(string eventName, EventCallback<T> callBack)
    {
        GameDispatcher.AddEventListener<T>(eventName, callBack);
        m_addListeners.Add(() => GameDispatcher.AddEventListener<T>(eventName, callBack));
        m_removeListeners.Add(() => GameDispatcher.RemoveEventListener<T>(eventName, callBack));
    }

    public void RemoveEventListener<T>(string eventName, EventCallback<T> callBack)
    {
        GameDispatcher.RemoveEventListener<T>(eventName, callBack);
    }

    public void AddEventListener<T1, T2>(string eventName, EventCallback<T1, T2> callBack)
    {
        GameDispatcher.AddEventListener<T1, T2>(eventName, callBack);
        m_addListeners.Add(() => GameDispatcher.AddEventListener<T1, T2>(eventName, callBack));
        m_removeListeners.Add(() => GameDispatcher.RemoveEventListener<T1, T2>(eventName, callBack));
    }

    public void RemoveEventListener<T1, T2>(string eventName, EventCallback<T1, T2> callBack)
    {
        GameDispatcher.RemoveEventListener<T1, T2>(eventName, callBack);
    }

    public void AddEventListener<T1, T2, T3>(string eventName, EventCallback<T1, T2, T3> callBack)
    {
        GameDispatcher.AddEventListener<T1, T2, T3>(eventName, callBack);
        m_addListeners.Add(() => GameDispatcher.AddEventListener<T1, T2, T3>(eventName, callBack));
        m_removeListeners.Add(() => GameDispatcher.RemoveEventListener<T1, T2, T3>(eventName, callBack));
    }

    public void RemoveEventListener<T1, T2, T3>(string eventName, EventCallback<T1, T2, T3> callBack)
    {
        GameDispatcher.RemoveEventListener<T1, T2, T3>(eventName, callBack);
    }

    public void AddEventListener<T1, T2, T3, T4>(string eventName, EventCallback<T1, T2, T3, T4> callBack)
    {
        GameDispatcher.AddEventListener<T1, T2, T3, T4>(eventName, callBack);
        m_addListeners.Add(() => GameDispatcher.AddEventListener<T1, T2, T3, T4>(eventName, callBack));
        m_removeListeners.Add(() => GameDispatcher.RemoveEventListener<T1, T2, T3, T4>(eventName, callBack));
    }

    public void RemoveEventListener<T1, T2, T3, T4>(string eventName, EventCallback<T1, T2, T3, T4> callBack)
    {
        GameDispatcher.RemoveEventListener<T1, T2, T3, T4>(eventName, callBack);
    }

    public void AddEventListener<T1, T2, T3, T4, T5>(string eventName, EventCallback<T1, T2, T3, T4, T5> callBack)
    {
        GameDispatcher.AddEventListener<T1, T2, T3, T4, T5>(eventName, callBack);
        m_addListeners.Add(() => GameDispatcher.AddEventListener<T1, T2, T3, T4, T5>(eventName, callBack));
        m_removeListeners.Add(() => GameDispatcher.RemoveEventListener<T1, T2, T3, T4, T5>(eventName, callBack));
    }

    public void RemoveEventListener<T1, T2, T3, T4, T5>(string eventName, EventCallback<T1, T2, T3, T4, T5> callBack)
    {
        GameDispatcher.RemoveEventListener<T1, T2, T3, T4, T5>(eventName, callBack);
    }

    public void AddEventListener<T1, T2, T3, T4, T5, T6>(string eventName, EventCallback<T1, T2, T3, T4, T5, T6> callBack)
    {
        GameDispatcher.AddEventListener<T1, T2, T3, T4, T5, T6>(eventName, callBack);
        m_addListeners.Add(() => GameDispatcher.AddEventListener<T1, T2, T3, T4, T5, T6>(eventName, callBack));
        m_removeListeners.Add(() => GameDispatcher.RemoveEventListener<T1, T2, T3, T4, T5, T6>(eventName, callBack));
    }

    public void RemoveEventListener<T1, T2, T3, T4, T5, T6>(string eventName, EventCallback<T1, T2, T3, T4, T5, T6> callBack)
    {
        GameDispatcher.RemoveEventListener<T1, T2, T3, T4, T5, T6>(eventName, callBack);
    }

    private List<BasePanel> m_groupViewList = new List<BasePanel>();

    /// <summary>
    /// Creates a view of type T in this panel's group: the views of the group share one area,
    /// and CurGroupView is the one open.
    /// </summary>
    public T AddGroupView<T>() where T : BasePanel, new()
    {
        T view = AddView<T>();
        m_groupViewList.Add(view);
        return view;
    }

    public BasePanel CurGroupView()
    {
        return m_groupViewList.Find(view => view.IsOpen());
    }

    /// <summary>
    /// Shows this panel's view of type T and hides the other views of its group; null when it has none.
    /// </summary>
    public BasePanel ShowGroupView<T>(object[] @params = null, bool reShow = false) where T : BasePanel
    {
        BasePanel target = null;
        for (int i = 0; i < m_views.Count; i++)
        {
            if (m_views[i].GetType() == typeof(T))
                target = m_views[i];
            else if (m_groupViewList.Contains(m_views[i]))
                m_views[i].HidePanel();
        }
        if (target != null)
        {
            ShowView(target, @params, reShow);
        }
        return target;
    }

    private void LoadPanel()
    {
        m_loading = true;
        // A view its panel preloaded is loaded already: its prefab comes at once, not queued behind other panels' loads.
        if (m_parentPanel != null && m_parentPanel.m_preLoadPanels.Contains(GetType()))
        {
            ResourceManager.LoadUI(m_panelPrefabPath, OnPrefabLoaded);
            return;
        }
        List<ResourceItem> items = new List<ResourceItem>(m_preLoadRes);
        items.AddRange(PreLoadPanels());
        ResourceManager.LoadMulti(items.ToArray(), null, () =>
        {
            // The panel may have been destroyed while its resources loaded.
            if (!m_loading)
            {
                return;
            }
            ResourceManager.LoadUI(m_panelPrefabPath, OnPrefabLoaded);
        });
    }

    /// <summary>
    /// The resources and prefabs of the panels named by AddPreLoadPanel, loaded with this one's, so that those
    /// views are up at once when this panel's OnShow shows them.
    /// </summary>
    private List<ResourceItem> PreLoadPanels()
    {
        List<ResourceItem> items = new List<ResourceItem>();
        for (int i = 0; i < m_preLoadPanels.Count; i++)
        {
            BasePanel other = UIManager.GetPanel(m_preLoadPanels[i].Name);
            if (other == null)
            {
                other = (BasePanel)Activator.CreateInstance(m_preLoadPanels[i]);
            }
            items.AddRange(other.m_preLoadRes);
            if (!string.IsNullOrEmpty(other.m_panelPrefabPath))
            {
                items.Add(new ResourceItem(other.m_panelPrefabPath, EResType.UI));
            }
        }
        return items;
    }

    private void OnPrefabLoaded(GameObject go)
    {
        if (!m_loading)
        {
            if (go != null)
            {
                UnityEngine.Object.Destroy(go);
            }
            return;
        }
        m_loading = false;
        if (go == null)
        {
            Logger.Error("Panel prefab not loaded: " + m_panelPrefabPath);
            m_showing = false;
            return;
        }
        m_go = go;
        m_tran = go.transform;
        // Panels are named after their key, as UIManager looks them up by object name.
        go.name = GetType().Name;
        if (m_parentLayer == null && m_parentPanel != null)
        {
            m_parentLayer = m_parentPanel.m_tran;
        }
        if (m_parentLayer != null)
        {
            m_tran.SetParent(m_parentLayer, false);
        }
        if (m_isCreateRayCaster && go.GetComponent<GraphicRaycaster>() == null)
        {
            go.AddComponent<GraphicRaycaster>();
        }
        foreach (Component canvas in go.GetComponents(typeof(Canvas)))
        {
            ((Canvas)canvas).pixelPerfect = m_pixelPrefect;
        }
        if (!m_enableMouseEvent)
        {
            UIManager.SetClickEvent(go, false);
        }
        // Init runs on the active instance, as the prefab comes, so the components it adds wake.
        go.SetActive(true);
        NetHandlerRegistry.Register(this);
        Init();
        InitEvent();
        m_inited = true;
        if (m_parentPanel != null && m_parentPanel.m_views.Contains(this) && !m_parentPanel.m_viewList.Contains(this))
        {
            m_parentPanel.m_viewList.Add(this);
        }
        if (m_showing)
        {
            DoShow();
        }
        else
        {
            go.SetActive(false);
        }
    }

    private void DoShow()
    {
        if (m_addMask)
        {
            ShowMask();
        }
        else if (m_mask != null)
        {
            m_mask.SetActive(false);
        }
        m_go.SetActive(true);
        m_tran.SetAsLastSibling();
        for (int i = 0; i < m_hiddenViews.Count; i++)
        {
            m_hiddenViews[i].ShowPanel();
        }
        m_hiddenViews.Clear();
        if (!m_listening)
        {
            m_addListeners.ForEach(add => add());
            m_listening = true;
        }
        OnShow();
        if (m_onShown != null)
        {
            Action onShown = m_onShown;
            m_onShown = null;
            onShown();
        }
    }

    /// <summary>
    /// A full-size dark image just behind the panel that takes the clicks meant for what is
    /// under it.
    /// </summary>
    private void ShowMask()
    {
        if (m_mask == null)
        {
            m_mask = new GameObject(GetType().Name + "_mask");
            RectTransform rect = m_mask.AddComponent<RectTransform>();
            rect.anchorMin = Vector2.zero;
            rect.anchorMax = Vector2.one;
            rect.sizeDelta = Vector2.zero;
            m_mask.AddComponent<Image>();
        }
        if (m_mask.transform.parent != m_tran.parent)
        {
            m_mask.transform.SetParent(m_tran.parent, false);
        }
        m_mask.GetComponent<Image>().color = new Color(0f, 0f, 0f, m_maskAlpha);
        m_mask.SetActive(true);
        m_mask.transform.SetAsLastSibling();
    }
}
