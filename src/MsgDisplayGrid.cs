/*
 * Lays out chat messages as a vertical stack inside a ScrollRect's content, with the newest
 * message at the top, creating views from a template and a MsgDisplayItem subclass set through
 * SetItemRender. ReShowAllItems builds views for the first ten messages and keeps the rest as
 * data-only placeholders at the tail of _contents. When the user scrolls past the bottom, Update
 * builds those placeholders ten at a time, and it also hides or shows built views by their
 * distance from the viewport. AddItem pushes a new message on top and shifts the existing views
 * down. It then either eases the content back to the top in LateUpdate or, if the user has
 * scrolled away, keeps the visible messages still and raises an unread event. _contentHeight sums
 * the heights of built views only and sets the content's height.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MsgDisplayInfo
{
    /// <summary>
    /// True once a view exists for this entry; placeholders from ReShowAllItems start false, with
    /// rect null and itemHeight 0, until _addNode builds them.
    /// </summary>
    public bool instanced;    
    public object renderData;    
    public RectTransform rect;
    public float itemHeight;
}

public class MsgDisplayGrid : MonoBehaviour
{    
    /// <summary>
    /// A content y at or below this counts as being at the newest message: Update then marks all
    /// messages read, and AddItem animates the new message in instead of raising an unread event.
    /// </summary>
    const float SHOW_MSGITEM_OFFSET = 40;// 偏移多少会显示显示 聊天提示
    /// <summary>
    /// Also the batch size _addNode builds on each call.
    /// </summary>
    const int MAX_INSTANT_COUNT = 10;// 超过多少条消息 进行隐藏

    private readonly List<MsgDisplayInfo> _contents = new List<MsgDisplayInfo>();
    private ScrollRect _scrollRect;
    private RectTransform _scrollRectTransform;
    private RectTransform _contentTransform;
    private float _lastContentAnchoredPositionY;
    /// <summary>
    /// Means LateUpdate is easing content y back to 0 after AddItem; it is cleared when the ease
    /// ends, when Update sees a small upward move, or by Clear.
    /// </summary>
    private bool _dragging;
    /// <summary>
    /// SmoothDamp velocity carried between frames.
    /// </summary>
    private float _velocity;
    private GameObject _goItemRender;
    private System.Type _itemRenderType;
    private float _width;

    void Awake()
    {
        // Requires this component to sit on the ScrollRect's content object, whose parent holds
        // the ScrollRect; AddItem and Clear depend on these references.
        _contentTransform = gameObject.GetRectTransform();
        _scrollRectTransform = transform.parent.gameObject.GetRectTransform();
        _scrollRect = _scrollRectTransform.GetComponent<ScrollRect>();
    }

    void Update()
    {
        // Nothing below runs unless the content moved since the last frame, so visibility and
        // paging are rechecked only while the content is scrolling.
        if (_contentTransform.anchoredPosition.y == _lastContentAnchoredPositionY)
        {
            return;
        }

        // A rise of more than 0 and less than 20 units since the last frame, e.g. from 100 to 112,
        // stops the LateUpdate ease.
        if (_contentTransform.anchoredPosition.y - _lastContentAnchoredPositionY > 0 && 
            _contentTransform.anchoredPosition.y - _lastContentAnchoredPositionY < 20)
        {
            _dragging = false;
        }

        // Recorded even while inactive, so the next active frame compares against the current
        // position.
        _lastContentAnchoredPositionY = _contentTransform.anchoredPosition.y;

        if (!gameObject.activeInHierarchy)
        {
            return;
        }

        //更新内容时隐藏超出显示范围的item
        for (int i = 0; i < _contents.Count; ++i)
        {
            // Placeholders have no view to toggle.
            if (_contents[i].instanced)
            {
                var elementRoot = _contents[i].rect;
                if (elementRoot != null)
                {
                    var show = IsInScopeY(elementRoot);
                    if (show != elementRoot.gameObject.activeSelf)
                    {
                        elementRoot.gameObject.TrySetActive(show);
                    }
                }
            }
        }

        // Dispatched on every frame the content moves while it stays within that offset.
        if (_contentTransform.anchoredPosition.y <= SHOW_MSGITEM_OFFSET)
        {
            GameDispatcher.Dispatch("ui_chat_all_msg_readed");
        }

        //当底部有内容时，向下滑增加, 每次检测是否需要增加节点
        if (_scrollRect.verticalNormalizedPosition < 0)
        {
            // A negative normalized position means the content is pulled past its bottom edge,
            // which loads the next batch of placeholders.
            _addNode();
        }
    }

    private void LateUpdate()
    {
        // The ease stops and _dragging clears once y is within 0.001 of the top, or when the
        // content fits in the viewport and cannot scroll.
        if ((Mathf.Abs(_contentTransform.anchoredPosition.y) < .001f) ||
            (!_dragging) || (_contentTransform.rect.height <= _scrollRectTransform.rect.height))
        {
            _dragging = false;
            return;
        }

        var pos = _contentTransform.anchoredPosition;
        // Eases y toward 0 with the ScrollRect's elasticity as the smoothing time, using unscaled
        // time so the ease still runs when Time.timeScale is 0.
        pos.y = Mathf.SmoothDamp(pos.y, 0, ref _velocity, _scrollRect.elasticity, Mathf.Infinity, Time.unscaledDeltaTime);
        _contentTransform.anchoredPosition = pos;
    }

    /// <summary>
    /// Sum of built view heights only; placeholders add nothing until they are built.
    /// </summary>
    private float _contentHeight = 0f;
    /// <summary>
    /// Silently ignored before Awake has run. The new view is created active, and its m_itemHeight,
    /// read right after CreateView, sets both how much the content grows and how far every older
    /// view shifts.
    /// </summary>
    public void AddItem(object item)
    {
        if (_contentTransform == null)
            return;
        var itemRender = _addItemRender(item, 0, true);
        _contentHeight += itemRender.m_itemHeight;
        _contentTransform.sizeDelta = new Vector2(_contentTransform.sizeDelta.x, _contentHeight); // 待显示消息数量计算 用到内容高度

        //新消息进来每次修复上次位置
        var lastPositon = _contentTransform.anchoredPosition;
        // Scrolled more than 40 units away from the newest message: the content moves up by the
        // new height so the messages on screen stay in place, and an unread event is raised.
        // Otherwise y is set to the new height, which hides the new item above the viewport, and
        // LateUpdate eases it into view.
        if (_contentTransform.anchoredPosition.y > SHOW_MSGITEM_OFFSET)
        {
            _contentTransform.anchoredPosition = new Vector2(lastPositon.x, lastPositon.y + itemRender.m_itemHeight);
            GameDispatcher.Dispatch("ui_chat_new_unread_msg");
        }
        else
        {
            _contentTransform.anchoredPosition = new Vector2(lastPositon.x, itemRender.m_itemHeight);
            _dragging = true;
        }

        // Restacks older entries below the new one: with a new height of 50 and older heights of
        // 30 and 40, they move to y -50 and -80. Placeholders have no rect and a height of 0, so
        // they neither move nor add space.
        float pos = itemRender.m_itemHeight;
        for(int i = 0; i < _contents.Count; ++i)
        {
            if (_contents[i].rect != null)
                _contents[i].rect.anchoredPosition = new Vector2(_contents[i].rect.anchoredPosition.x, -pos);
            pos += _contents[i].itemHeight;
        }

        // Inserted at index 0 after the loop, so the loop walks only the older entries;
        // placeholders stay at the tail, which _addNode's early return depends on.
        _contents.Insert(0, new MsgDisplayInfo()
        {
            renderData = item,
            instanced = true,
            rect = itemRender.m_rect,
            itemHeight = itemRender.m_itemHeight,
        });
    }
    //重构显示列表
    public void ReShowAllItems(object[] items)
    {
        // Destroys existing views and resets the height before rebuilding.
        Clear();
        for(int i = 0; i < items.Length; ++i)
        {
            // Items from index 10 on get only data. The first ten are built active and stacked
            // from the top, e.g. heights 30 and 40 go to y 0 and -30, giving a content height of
            // 70.
            if(i >= MAX_INSTANT_COUNT)
            {
                _contents.Add(new MsgDisplayInfo()
                {
                    renderData = items[i],
                    instanced = false,
                });
            }
            else
            {
                var display = _addItemRender(items[i], 0, true);                
                display.m_rect.anchoredPosition = new Vector2(display.m_rect.anchoredPosition.x, -_contentHeight);
                _contentHeight += display.m_itemHeight;
                _contents.Add(new MsgDisplayInfo()
                {
                    renderData = items[i],
                    instanced = true,
                    rect = display.m_rect,
                    itemHeight = display.m_itemHeight,
                });
            }
        }
        _contentTransform.sizeDelta = new Vector2(_contentTransform.sizeDelta.x, _contentHeight);
    }

    //update 远离屏幕的显示, 视大小进行 聊天记录添加节点 每个数据都是独立的, 那需要多少个节点
    private void _addNode()
    {
        // Nothing to build when the list is empty or its last entry already has a view; since
        // placeholders only sit at the tail, a built tail means none are left.
        if (_contents.Count == 0 || _contents[_contents.Count - 1].instanced)
        {
            return;
        }

        // index marks the first placeholder, and entries from it up to nine past it are built,
        // e.g. with 25 messages the first call builds 10–19 and the next builds 20–24.
        int index = -1;
        for(int i = 0; i < _contents.Count; ++i)
        {
            if (!_contents[i].instanced)
            {
                if (index == -1) index = i;

                if (i < index + MAX_INSTANT_COUNT)
                {
                    // Built inactive and appended below everything built so far; Update's scope
                    // check activates it on a later frame when the content moves.
                    var display = _addItemRender(_contents[i].renderData, 0,  false);
                    display.m_rect.anchoredPosition = new Vector2(display.m_rect.anchoredPosition.x, -_contentHeight);
                    _contentHeight += display.m_itemHeight;
                    _contents[i].instanced = true;
                    _contents[i].rect = display.m_rect;
                    _contents[i].itemHeight = display.m_itemHeight;
                }                
            }
        }

        if(index != -1)
            _contentTransform.sizeDelta = new Vector2(_contentTransform.sizeDelta.x, _contentHeight);
    }

    /// <summary>
    /// Measures the item's pivot in the ScrollRect's local space. The item counts as visible while
    /// its distance from the ScrollRect's pivot is under half the viewport height plus the item
    /// height, e.g. within 350 units for a 600-unit viewport and a 50-unit item.
    /// </summary>
    private bool IsInScopeY(RectTransform item)
    {
        if (item == null)
            return false;
        var itemPos = _scrollRectTransform.InverseTransformPoint(item.position);
        return Mathf.Abs(itemPos.y) < (.5f * _scrollRectTransform.rect.height + item.rect.height);
    }

    /// <summary>
    /// Must be called before any item is added. The template is hidden so only its copies show, and
    /// a type that does not derive from MsgDisplayItem is stored as null.
    /// </summary>
    public void SetItemRender(GameObject goItemRender, System.Type itemRenderType)
    {
        _goItemRender = goItemRender;
        _goItemRender.TrySetActive(false);
        _itemRenderType = itemRenderType.IsSubclassOf(typeof(MsgDisplayItem)) ? itemRenderType : null;
    }

    MsgDisplayItem _addItemRender(object data, int index, bool isActive)
    {
        GameObject itemGo = UIHelper.Instantiate(_goItemRender);
        RectTransform itemTransform = itemGo.GetComponent<RectTransform>();
        // Parented without keeping world position, so the copy keeps its local position, rotation
        // and scale relative to the content.
        itemTransform.SetParent(this._contentTransform, false);
        itemGo.TrySetActive(isActive);

        // CreateView stores the data and calls the subclass's OnCreateView before the caller reads
        // m_itemHeight.
        var itemRender = itemGo.AddComponent(_itemRenderType) as MsgDisplayItem;
        itemRender.CreateView(data);
        return itemRender;
    }

    public void SetWidth(float width)
    {
        _width = width;
    }

    public void ResetToTop()
    {
        // 1 is the top of the scroll range in Unity's normalized coordinates.
        _scrollRect.verticalNormalizedPosition = 1;
    }
    public void Clear()
    {
        // Placeholder entries have no rect, so only built views are destroyed; velocity and
        // _dragging are also reset so no ease carries over.
        for (int i = 0; i < _contents.Count; ++i)
        {
            if (_contents[i].rect != null)
            {
                MonoBehaviour.Destroy(_contents[i].rect.gameObject);
            }
        }
        _contents.Clear();

        _contentHeight = 0;
        _velocity = 0;
        _dragging = false;
        _contentTransform.sizeDelta = new Vector2(_contentTransform.sizeDelta.x, _contentHeight);
    }
}

/// <summary>
/// Base for message views: CreateView keeps the data in m_renderData and hands it to OnCreateView,
/// and the grid reads m_itemHeight afterwards for layout.
/// </summary>
public abstract class MsgDisplayItem : MonoBehaviour
{
    public object m_renderData;

    [HideInInspector]
    public DataGrid m_owner;

    public float m_itemHeight;
    
    private RectTransform m_rectTransform;
    public RectTransform m_rect
    {
        // Looks up the RectTransform on first access and caches it.
        get
        {
            if(m_rectTransform == null)
            {
                m_rectTransform = GetComponent<RectTransform>();
            }

            return m_rectTransform;
        }
    }

    public void CreateView(object data)
    {
        m_renderData = data;
        OnCreateView(data);
    }

    protected abstract void OnCreateView(object data);

    protected abstract void OnSetItemHeight(float height);

    public abstract void init();
}
