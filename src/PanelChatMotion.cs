/*
 * Pops up a chat emote picker placed near a given point and reports the chosen emote's name
 * through MotionSelected. OnShow reads the position and an optional offset, places the frame, and
 * calls UpdateView. UpdateView rebuilds the list only while the static _motion_texture is null, so
 * a built list is reused across shows until ReloadUpdate or OnDestroy clears it. The item count
 * comes from the "chat_motion" config, existing children are reused, missing ones are cloned from
 * the Render template, and extra ones are hidden.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

class PanelChatMotion : BasePanel
{
    /// <summary>
    /// Static, so it is shared by every instance; a non-null value means the list has already been
    /// built.
    /// </summary>
    static Sprite _motion_texture;

    Vector3 _position;
    Vector2 _offset;

    Sprite[] _motion_sprites;

    public Transform frame_trans;
    public Transform motion_list;  //列表
    GameObject motion_class;

    public System.Action<string> MotionSelected;

    public PanelChatMotion()
    {
        SetPanelPrefabPath("UI/Chat/ChatMotionList");
        AddPreLoadRes("Atlas/Common", EResType.Atlas);
        AddPreLoadRes("UI/Chat/ChatMotionList", EResType.UI);
    }

    //添加其它UI组件
    public override void Init()
    {
        frame_trans = m_tran.Find("frame");
        motion_class = m_tran.Find("frame/motion_list/Render").gameObject;
        motion_list = m_tran.Find("frame/motion_list/content");
    }

    //注册事件处理
    public override void InitEvent()
    {
        // The global listener clears the cache and rebuilds, while the panel listener's UpdateView
        // does nothing unless the cache is already null.
        GameDispatcher.AddEventListener("mainplayer_herocard_update", ReloadUpdate);
        AddEventListener("mainplayer_herocard_update", UpdateView);
    }

    public override void OnShow()
    {
        if (HasParams(1))
        {
            _position = (Vector3)m_params[0];
            // The offset is optional and becomes zero when only a position is given.
            _offset = (m_params.Length > 1) ? (Vector2)m_params[1] : Vector2.zero;
        }

        RectTransform rt = frame_trans.GetComponent<RectTransform>();
        Vector2 frameOffset = Vector2.zero;
        if (rt != null)
        {
            Vector2 sizeDelta = rt.sizeDelta;
            frameOffset.x = sizeDelta.x * rt.pivot.x;
            frameOffset.y = sizeDelta.y * rt.pivot.y;

            // The result is size*pivot - size + offset. With size (200,100) and pivot (0.5,0.5) it
            // is (100,50)-(200,100) = (-100,-50), which puts the frame's top-right corner on
            // _position before the offset is added.
            frameOffset = frameOffset - sizeDelta + _offset;
        }
        // The world position is set first, and then the correction is added in local space.
        frame_trans.position = _position;
        frame_trans.localPosition += (Vector3)frameOffset;

        UpdateView();
    }

    void ReloadUpdate()
    {
        _motion_texture = null;
        UpdateView();
    }

    void UpdateView()
    {
        if (_motion_texture == null)
        {
            _motion_texture = ResourceManager.LoadSprite("Common", "motion");

            _motion_sprites = new Sprite[ConfigManager.GetConfig<ConfigMisc>().GetLine("chat_motion").ValueInt];

            for (int i = 0; i < _motion_sprites.Length; i++)
            {
                // Items come in groups of eight starting at group 6. For i = 10, group is 7 and
                // sub is 2, giving sprite "motion_hero_card72" and item name "#72".
                int group = i / 8 + 6;
                int sub = i % 8;

                Sprite sprite = ResourceManager.LoadSprite("Common", "motion_hero_card" + group + sub);
                _motion_sprites[i] = sprite;

                GameObject motion_item = null;
                if (i < motion_list.childCount)
                {
                    motion_item = motion_list.GetChild(i).gameObject;
                }
                else
                {
                    motion_item = UIHelper.Instantiate(motion_class);
                    motion_item.transform.SetParent(motion_list);
                    motion_item.transform.localScale = Vector3.one;
                    // The click handler is attached only when an item is cloned, so reused
                    // children keep the handler from when they were created.
                    UGUIClickHandler.Get(motion_item).onPointerClick += OnMotionClick;
                }
                motion_item.TrySetActive(true);
                motion_item.name = "#" + group + sub;

                Image motion_icon = motion_item.transform.Find("emotion").GetComponent<Image>();
                motion_icon.SetSprite(_motion_sprites[i]);
                motion_icon.SetNativeSize();
            }
            // Hides children left over from a longer earlier list.
            for (int i = _motion_sprites.Length; i < motion_list.childCount; i++)
            {
                motion_list.GetChild(i).gameObject.TrySetActive(false);
            }
        }
    }

    //UI事件
    void OnMotionClick(GameObject target, PointerEventData eventData)
    {
        // The item name set in UpdateView, such as "#72", is the value sent to the listener.
        string motion = target.name;

        if (MotionSelected != null)
            MotionSelected(motion);
    }
    #region Callback
    //隐藏
    public override void OnHide()
    {
    }

    //back键
    public override void OnBack()
    {
    }
    #endregion
    //释放资源
    public override void OnDestroy()
    {
        // Clearing the static cache makes the next panel instance rebuild its list.
        _motion_texture = null;

        GameDispatcher.RemoveEventListener("mainplayer_herocard_update", ReloadUpdate);
    }

    public override void Update()
    {
    }
};
