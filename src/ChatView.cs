/*
 * Shows chat rows as a vertical stack inside a ScrollRect's content and keeps a list entry for
 * every record. Index 0 is the newest record, placed at y 0, with older rows below it at negative
 * y. ReShowAllItems builds only the first ten rows and leaves the rest as placeholders. Update
 * builds the next ten when the view overscrolls past the end, and hides rows far from the viewport
 * as the content moves. AddItem pushes a new row in front. When the content is within 40 units of
 * y 0, AddItem starts the eased scroll in LateUpdate; otherwise it shifts the content so the view
 * stays put and reports an unread message.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using ChatUI;

/// <summary>
/// List entry for one record; until instanced is true, rect is null and itemHeight is 0.
/// </summary>
public class ChatInfo
{
    public bool instanced;
    public ChatRecord renderData;
    public RectTransform rect;
    public float itemHeight;
}

public class ChatView : MonoBehaviour
{
    private readonly List<ChatInfo> itemList = new List<ChatInfo>();
    private ScrollRect m_scrollRect;
    private RectTransform viewTrans;
    private RectTransform content;
    /// <summary>
    /// Content y at or below this counts as being at the newest messages: all are read, and new
    /// rows trigger auto-scroll.
    /// </summary>
    private const float BOTTOM_LINE_HEIGHT = 40;
    private float lastContentPosY;
    /// <summary>
    /// Sum of the heights of the rows built so far; new rows built at the tail are placed at
    /// -totalHeight.
    /// </summary>
    private float totalHeight;
    private float mSmoothVelocity;
    private bool scroolToBottom;
    private float mContentWidth;

    private void Awake()
    {
        // Must sit on the ScrollRect's content object; its parent is taken as the viewport holding
        // the ScrollRect.
        content = gameObject.GetRectTransform();
        viewTrans = content.parent.gameObject.GetRectTransform();
        m_scrollRect = viewTrans.GetComponent<ScrollRect>();
    }

    private const int MAX_INSTANCE_ITEM_COUNT = 10;
    private void Update()
    {
        if (content.anchoredPosition.y == lastContentPosY)
        {
            return;
        }

        // An upward move of under 20 units in one frame cancels auto-scroll. lastContentPosY is
        // updated before the active check so the next frame compares against this one.
        if (content.anchoredPosition.y - lastContentPosY > 0  && content.anchoredPosition.y - lastContentPosY < 20)
        {
            scroolToBottom = false;
        }
        lastContentPosY = content.anchoredPosition.y;

        if (!gameObject.activeInHierarchy)
        {
            return;
        }

        // Only built rows are checked; rows are toggled only when their visibility changed.
        for (int i = 0; i < itemList.Count; i++)
        {
            if (itemList[i].instanced == false)
            {
                continue;
            }

            RectTransform rect = itemList[i].rect;
            if (rect != null)
            {
                bool isVisible = IsOffsetVisible(rect);
                if (isVisible != rect.gameObject.activeSelf)
                {
                    ExtendFuncHelper.TrySetActive(rect.gameObject, isVisible);
                }
            }
        }

        if (content.anchoredPosition.y <= BOTTOM_LINE_HEIGHT)
        {
            GameDispatcher.Dispatch("ui_chat_all_msg_readed");
        }

        // A negative normalized position means the view has been dragged past the end of the list,
        // which pulls in the next batch of placeholders.
        if (m_scrollRect.verticalNormalizedPosition < 0)
        {
            InstanceListItem(); 
        }
    }

    private void LateUpdate()
    {
        // Auto-scroll ends once y reaches 0, when it was never requested, or when the content is
        // no taller than the viewport, since there is nothing to scroll then.
        if (Mathf.Abs(content.anchoredPosition.y) < 0.001f || !scroolToBottom || content.rect.height <= viewTrans.rect.height)
        {
            scroolToBottom = false;
            return;
        }

        Vector2 anchoredPosition3 = content.anchoredPosition;
        // Eases y toward 0 using the ScrollRect's elasticity as the smoothing time and unscaled
        // time, so it still moves while the game's time scale is 0.
        anchoredPosition3.y = Mathf.SmoothDamp(
            anchoredPosition3.y, 0f,
            ref mSmoothVelocity,
            m_scrollRect.elasticity, 
            Mathf.Infinity,
            Time.unscaledDeltaTime);
        content.anchoredPosition = anchoredPosition3;
    }

    /// <summary>
    /// Example: rows of heights 50 and 60 exist and a new one is 40. The new row sits in front, the
    /// old rows move to -40 and -90, and the content height grows by 40.
    /// </summary>
    public void AddItem(ChatRecord item)
    {
        var itm = InstanceIndeed(item, 0, true);
        totalHeight += itm.m_itemHeight;
        content.sizeDelta = new Vector2(content.sizeDelta.x, totalHeight);
        var pos = content.anchoredPosition;

        if (content.anchoredPosition.y > BOTTOM_LINE_HEIGHT)
        {
            // Scrolled away from the newest messages: shifting y by the new height keeps the
            // visible rows in place.
            content.anchoredPosition = new Vector2(pos.x, pos.y + itm.m_itemHeight);
            GameDispatcher.Dispatch("ui_chat_new_unread_msg");
        }
        else
        {
            // At the newest messages: jump so the new row sits just out of view and let LateUpdate
            // ease it in. Storing the position keeps Update from treating the jump as a user
            // scroll.
            content.anchoredPosition = new Vector2(pos.x, itm.m_itemHeight);
            lastContentPosY = content.anchoredPosition.y;
            scroolToBottom = true;
        }

        float temp = itm.m_itemHeight;
        for (int i = 0; i < itemList.Count; i++)
        {
            if (itemList[i].rect != null)
            {
                itemList[i].rect.anchoredPosition = new Vector2(itemList[i].rect.anchoredPosition.x, -temp);
            }
            // Placeholders add 0 here and their null rect is skipped, so only built rows move.
            temp += itemList[i].itemHeight;
        }

        // 存起来
        itemList.Insert(0, new ChatInfo
        {
            renderData = item,
            instanced = true,
            rect = itm.m_rect,
            itemHeight = itm.m_itemHeight
        });
    }

    public void ReShowAllItems(ChatRecord[] items)
    {
        Clear();
        for (int i = 0; i < items.Length; i++)
        {
            // Records past the tenth are stored unbuilt, with no row and no height.
            if (i >= MAX_INSTANCE_ITEM_COUNT)
            {
                itemList.Add(new ChatInfo
                {
                    renderData = items[i],
                    instanced = false,
                });
                continue;
            }

            var itm = InstanceIndeed(items[i], 0, true);
            // Built rows are stacked top-down: heights 50 and 60 give y 0 and -50, and a total of
            // 110.
            itm.m_rect.anchoredPosition = new Vector2(itm.m_rect.anchoredPosition.x, -totalHeight);
            totalHeight += itm.m_itemHeight;

            itemList.Add(new ChatInfo
            {
                renderData = items[i],
                instanced = true,
                rect = itm.m_rect,
                itemHeight = itm.m_itemHeight
            });
        }

        content.sizeDelta = new Vector2(content.sizeDelta.x, totalHeight);
    }

    private void InstanceListItem()
    {
        // Placeholders only ever sit after all built rows, so a built last entry means nothing is
        // left to build.
        if (itemList.Count == 0 || itemList[itemList.Count - 1].instanced)
        {
            return;
        }

        int firstIndex = -1;
        for (int i = 0; i < itemList.Count; i++)
        {
            if (itemList[i].instanced == false) 
            {
                if (firstIndex == -1)
                {
                    firstIndex = i;
                }

                // Builds at most ten rows, starting from the first placeholder; they are created
                // hidden and shown by the visibility pass once the content moves.
                if (i < firstIndex + MAX_INSTANCE_ITEM_COUNT)
                {
                    var itm = InstanceIndeed(itemList[i].renderData, 0, false);
                    itm.m_rect.anchoredPosition = new Vector2(itm.m_rect.anchoredPosition.x, -totalHeight);
                    totalHeight += itm.m_itemHeight;
                    itemList[i].instanced = true;
                    itemList[i].rect = itm.m_rect;
                    itemList[i].itemHeight = itm.m_itemHeight;
                }
            }
        }

        if (firstIndex != -1)
        {
            content.sizeDelta = new Vector2(content.sizeDelta.x, totalHeight);
        }
    }

    private bool IsOffsetVisible(RectTransform rect)
    {
        if (rect == null)
        {
            return false;
        }

        // Visible while the row's pivot lies within half the viewport height plus the row's height
        // from the viewport center. Example: viewport 600 and row 80 allow up to 380.
        return Mathf.Abs(viewTrans.InverseTransformPoint(rect.position).y) < viewTrans.rect.height * 0.5f + rect.rect.height;
    }

    private ItemChat InstanceIndeed(ChatRecord record, int siblingIndex, bool show)
    {
        // Each call creates a new prefab copy under the content and gives it a new ItemChat. The
        // text width is the width from SetWidth minus 150, so SetWidth should come first.
        var ui = UIHelper.Instantiate(ResourceManager.LoadUIRef("UI/Chat/ItemChat"));

        var rect = ui.GetComponent<RectTransform>();

        rect.SetParent(content, false);
        ExtendFuncHelper.TrySetActive(ui, show);

        var item = ui.AddComponent<ItemChat>();
        item.Data(record, mContentWidth - 150);
        return item;
    }

    public void SetWidth(float width)
    {
        mContentWidth = width;
    }

    public void ResetToTop()
    {
        m_scrollRect.verticalNormalizedPosition = 1;
    }

    /// <summary>
    /// Destroys every built row and resets the list, heights, scroll velocity and auto-scroll flag,
    /// and the content height becomes 0.
    /// </summary>
    public void Clear()
    {
        for (int i = 0; i < itemList.Count; i++)
        {
            if (itemList[i].rect != null)
            {
                Destroy(itemList[i].rect.gameObject);
            }
        }
        itemList.Clear();
        totalHeight = 0;
        mSmoothVelocity = 0;
        scroolToBottom = false;
        content.sizeDelta = new Vector2(content.sizeDelta.x, totalHeight);
    }
}
