/*
 * Wraps one rune page slot's UI object: Set caches its open and lock children and its name and
 * level-count texts, then hooks a tooltip and a rename click. Both hooks use the page id that
 * SetPageName stores. SetState shows exactly one of the open and lock children, so a slot is drawn
 * as either usable or locked.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PageItem
{
    private GameObject m_go;
    private GameObject m_open;
    private GameObject m_lock;
    private Text m_pageName;
    private Text m_levelCount;
    private int _pageId;
    public void Set(GameObject go)
    {
        m_go = go;
        Transform tran = go.transform;
        m_open = tran.Find("Level/open").gameObject;
        m_lock = tran.Find("Level/lock").gameObject;
        m_pageName = tran.Find("Level/open/type").GetComponent<Text>();
        m_levelCount = tran.Find("Level/open/num").GetComponent<Text>();
        MiniTipsManager.get(tran.Find("Level/open/Look").gameObject).miniTipsDataFunc = buildMiniTipsData;
        tran.Find("Level/open/ChangeName").gameObject.Once(EnumTriggerEvent.OnPointerClick, OnChangeName);
    }


    private MiniTipsData buildMiniTipsData(GameObject target)
    {
        // When the page's attribute text is null no tooltip data is returned; otherwise that text
        // becomes the tip body under a fixed title.
        string tattr = RuneDataManager.GetPageRuneAttr(_pageId, "");
        if (tattr == null)
        {
            return null;
        }
        return new MiniTipsData
        {
            name = "Total chip stats",
            dec = tattr
        };
    }

    private void OnChangeName(GameObject target, PointerEventData data)
    {
        UIManager.PopPanel<PanelRuneChangeName>(new object[] { _pageId }, true, null, false, LayerType.POP, true, 0.5f);
    }

    public void SetState(bool isOpen)
    {
        ExtendFuncHelper.TrySetActive(m_open, isOpen);
        ExtendFuncHelper.TrySetActive(m_lock, !isOpen);
    }

    public void SetPageName(int pageId)
    {
        _pageId = pageId;
        // Page ids are used as 1-based positions in m_rune_page, so page 3 reads index 2. The
        // level count is recomputed from RuneDataManager on every call.
        m_pageName.text = ItemDataManager.m_rune_page[pageId - 1].name;
        m_levelCount.text = RuneDataManager.GetPageAllRuneLevelCount(pageId).ToString();
    }
}

public class PageInfo
{
    public int pageId;

    public bool isOpen;

    public string pageName;
}
