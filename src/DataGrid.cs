using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// A list of items on the object it is added to: one clone of the item render template per
/// entry of Data, each with the ItemRender type given to SetItemRender and its entry passed to
/// SetData. A click on an item selects it (or, in multi-select mode, toggles it) and calls
/// onItemSelected with its data. The scroll positions are those of the ScrollRect above the list.
/// </summary>
public class DataGrid : MonoBehaviour
{
    /// <summary>
    /// Select the first item each time Data is set.
    /// </summary>
    public bool autoSelectFirst = true;
    /// <summary>
    /// Clicks on items select them.
    /// </summary>
    public bool useClickEvent = true;
    /// <summary>
    /// Reuse the item objects when Data changes (they always are here).
    /// </summary>
    public bool useLoopItems = false;

    public Action<object> onItemSelected;

    private GameObject m_itemRender;
    private Type m_renderType;
    private object[] m_data = new object[0];
    private readonly List<ItemRender> m_items = new List<ItemRender>();
    private readonly List<ItemRender> m_shownItems = new List<ItemRender>();
    private int m_selectedIndex = -1;
    private bool m_multiSelectMode;
    private readonly List<object> m_multiSelected = new List<object>();
    private GameObject m_targetGo;

    public void SetItemRender(GameObject itemRender, Type renderType)
    {
        // Items made from another template or render type are not reused.
        if (itemRender != m_itemRender || renderType != m_renderType)
        {
            for (int i = 0; i < m_items.Count; i++)
            {
                UnityEngine.Object.Destroy(m_items[i].gameObject);
            }
            m_items.Clear();
            m_shownItems.Clear();
        }
        m_itemRender = itemRender;
        m_renderType = renderType;
        // A template that sits in the screen itself is not an entry.
        if (itemRender != null && itemRender.transform.parent != null)
        {
            itemRender.SetActive(false);
        }
    }

    public void SetItemRender(Transform itemRender, Type renderType)
    {
        SetItemRender(itemRender != null ? itemRender.gameObject : null, renderType);
    }

    public GameObject ItemRenderGameObject
    {
        get { return m_itemRender; }
    }

    public object[] Data
    {
        get { return m_data; }
        set
        {
            m_data = value ?? new object[0];
            m_multiSelected.Clear();
            if (m_selectedIndex >= m_data.Length)
            {
                m_selectedIndex = -1;
            }
            UpdateView();
            if (autoSelectFirst && !m_multiSelectMode && m_data.Length > 0)
            {
                Select(0);
            }
        }
    }

    /// <summary>
    /// Replaces the entries like Data, but keeps the selection (when still in range) and
    /// selects nothing by itself.
    /// </summary>
    public object[] UpdateData
    {
        set
        {
            m_data = value ?? new object[0];
            m_multiSelected.Clear();
            if (m_selectedIndex >= m_data.Length)
            {
                m_selectedIndex = -1;
            }
            UpdateView();
        }
    }

    /// <summary>
    /// The items showing the entries of Data, in order.
    /// </summary>
    public List<ItemRender> ItemRenders
    {
        get { return m_shownItems; }
    }

    /// <summary>
    /// The object of the item last clicked or selected.
    /// </summary>
    public GameObject TargetGo
    {
        get { return m_targetGo; }
    }

    public int SeletedIndex
    {
        get { return m_selectedIndex; }
    }

    public bool multiSelectMode
    {
        get { return m_multiSelectMode; }
        set
        {
            m_multiSelectMode = value;
            m_multiSelected.Clear();
        }
    }

    /// <summary>
    /// Shows Data again: makes or hides item objects to match it and passes each its entry.
    /// </summary>
    public void UpdateView()
    {
        m_shownItems.Clear();
        if (m_itemRender == null || m_renderType == null)
        {
            return;
        }
        for (int i = 0; i < m_data.Length; i++)
        {
            ItemRender item = i < m_items.Count ? m_items[i] : CreateItem();
            item.gameObject.SetActive(true);
            m_shownItems.Add(item);
            item.SetData(m_data[i]);
        }
        for (int i = m_data.Length; i < m_items.Count; i++)
        {
            m_items[i].gameObject.SetActive(false);
        }
    }

    private ItemRender CreateItem()
    {
        GameObject go = UnityEngine.Object.Instantiate(m_itemRender);
        go.name = m_itemRender.name + m_items.Count;
        // A hidden grid takes its new row after the render is added, so the render's Awake finds its views before its data is set.
        bool hidden = !gameObject.activeInHierarchy;
        if (!hidden)
            go.transform.SetParent(transform, false);
        go.SetActive(true);
        ItemRender item = go.GetComponent(m_renderType) as ItemRender;
        if (item == null)
        {
            item = go.AddComponent(m_renderType) as ItemRender;
        }
        if (hidden)
            go.transform.SetParent(transform, false);
        item.m_owner = this;
        UGUIClickHandler.Get(go).AddPointerClick(OnItemClick);
        m_items.Add(item);
        return item;
    }

    private void OnItemClick(GameObject target, PointerEventData eventData)
    {
        if (!useClickEvent)
        {
            return;
        }
        int index = m_shownItems.FindIndex(item => item.gameObject == target);
        if (index < 0)
        {
            return;
        }
        m_targetGo = target;
        if (m_multiSelectMode)
        {
            object data = m_data[index];
            if (m_multiSelected.Contains(data))
                m_multiSelected.Remove(data);
            else
                m_multiSelected.Add(data);
            if (onItemSelected != null)
            {
                onItemSelected(data);
            }
            return;
        }
        Select(index);
    }

    /// <summary>
    /// Selects the entry at index and calls onItemSelected with it.
    /// </summary>
    public void Select(int index)
    {
        if (index < 0 || index >= m_data.Length)
        {
            return;
        }
        m_selectedIndex = index;
        if (index < m_shownItems.Count)
        {
            m_targetGo = m_shownItems[index].gameObject;
        }
        if (onItemSelected != null)
        {
            onItemSelected(m_data[index]);
        }
    }

    public void Select(object data)
    {
        Select(Array.IndexOf(m_data, data));
    }

    public T SelectedData<T>()
    {
        if (m_selectedIndex < 0 || m_selectedIndex >= m_data.Length || !(m_data[m_selectedIndex] is T))
        {
            return default(T);
        }
        return (T)m_data[m_selectedIndex];
    }

    public void ClearSelectedData()
    {
        m_selectedIndex = -1;
        m_multiSelected.Clear();
    }

    /// <summary>
    /// The entries chosen in multi-select mode, in the order they were chosen.
    /// </summary>
    public List<object> SelectedDatas()
    {
        return new List<object>(m_multiSelected);
    }

    public List<T> SelectedMultiData<T>()
    {
        List<T> list = new List<T>();
        for (int i = 0; i < m_multiSelected.Count; i++)
        {
            if (m_multiSelected[i] is T)
            {
                list.Add((T)m_multiSelected[i]);
            }
        }
        return list;
    }

    /// <summary>
    /// Chooses every entry (true) or none (false) for multi-select.
    /// </summary>
    public void ShowSelectedMultiData(bool selectAll)
    {
        m_multiSelected.Clear();
        if (selectAll)
        {
            m_multiSelected.AddRange(m_data);
        }
    }

    private ScrollRect Scroll
    {
        get { return GetComponentInParent<ScrollRect>(); }
    }

    public float horizonPos
    {
        get { ScrollRect scroll = Scroll; return scroll != null ? scroll.horizontalNormalizedPosition : 0f; }
        set { ScrollRect scroll = Scroll; if (scroll != null) scroll.horizontalNormalizedPosition = value; }
    }

    public float verticalPos
    {
        get { ScrollRect scroll = Scroll; return scroll != null ? scroll.verticalNormalizedPosition : 1f; }
        set { ScrollRect scroll = Scroll; if (scroll != null) scroll.verticalNormalizedPosition = value; }
    }

    /// <summary>
    /// Scrolls so the item at index is at the start of the view (the tween is cosmetic).
    /// </summary>
    public void ResetScrollPosition(int index, bool tween = true)
    {
        ScrollRect scroll = Scroll;
        if (scroll == null)
        {
            return;
        }
        float pos = m_data.Length > 1 ? Mathf.Clamp01((float)index / (m_data.Length - 1)) : 0f;
        if (scroll.horizontal && !scroll.vertical)
            scroll.horizontalNormalizedPosition = pos;
        else
            scroll.verticalNormalizedPosition = 1f - pos;
    }

    public void ShowItemOnTop(int index)
    {
        ResetScrollPosition(index, false);
    }

    public void ShowItemOnTop(ItemRender render)
    {
        ResetScrollPosition(m_shownItems.IndexOf(render), false);
    }
}
