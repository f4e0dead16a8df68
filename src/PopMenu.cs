/*
 * Builds pop-up menus in code on one shared overlay canvas. Init must run first: it registers the
 * named actions that clicked buttons look up by GameObject name, and it creates GlobalPanel under
 * the tip layer. Player context menus are cached by their item list and reused, moving offscreen
 * when hidden. Drop lists are built fresh on each call and destroyed when hidden. Tab menus wrap
 * each button in a Toggle. Every kind puts a full-screen transparent cover under a one-column grid
 * of buttons, so a click anywhere outside the buttons hides the menu.
 */
using UnityEngine;
using UnityEngine.UI;
using EventSystemListener = game.EventSystemListener;
using UnityEngine.EventSystems;
using System.Collections.Generic;


/// <summary>
/// 弹出菜单条目
/// </summary>
public struct PopMenuItem
{
    public string Label;
    public string Name;
    /// <summary>
    /// Called with the role id on click. The single-argument AddPopMenuItem overload sets this
    /// field.
    /// </summary>
    public System.Action<long> Func1;
    /// <summary>
    /// Called with the role id and the stored name. OnBtnMenuClick runs whichever of the two
    /// actions is non-null, and it runs both if both are set.
    /// </summary>
    public System.Action<long, string> Func2;

    /// <summary>
    /// Keys into the registry that Init fills. They also become the button GameObject names, which
    /// is how OnBtnMenuClick finds the entry again.
    /// </summary>
    public static string Unfocus = "unfocus";
    public static string AddBlack = "addBlack";
    public static string Subscription = "subscription";
    public static string Remark = "remark";
    public static string Report = "report";
    public static string AddFriend = "addFriend";
    public static string LookCareer = "lookCareer";
    public static string AddTeam = "AddTeam";
    public static string Reported = "Reported";
}

/// <summary>
/// 弹出菜单
/// </summary>
public class PopMenu
{
    /// <summary>
    /// Hide destroys only roots named "dropList". Roots named "popMenu" or "tab" are moved
    /// offscreen and kept.
    /// </summary>
    private static string PopMenuName = "dropList";
    private static string TabMenuName = "popMenu";

    /// <summary>
    /// 菜单根节点
    /// </summary>
    public RectTransform Root;

    /// <summary>
    /// 内容根节点
    /// </summary>
    public RectTransform Content;

    /// <summary>
    /// GridLayoutGroup
    /// </summary>
    public GridLayoutGroup ContentLayout;

    /// <summary>
    /// 背景图
    /// </summary>
    public RectTransform Bg;

    /// <summary>
    /// 背景图片
    /// </summary>
    public Image BgImage;

    /// <summary>
    /// Target of the last Show, passed to the item actions when a button is clicked.
    /// </summary>
    private long m_roleId;
    private string m_name;
    /// <summary>
    /// Only the tab Init fills this list; for other menu kinds Toggles stays null.
    /// </summary>
    private List<Toggle> m_toggles;

    /// <summary>
    /// 选项组
    /// </summary>
    public List<Toggle> Toggles
    {
        get { return m_toggles; }
    }

    /// <summary>
    /// 全局弹出菜单的根节点
    /// </summary>
    public static RectTransform GlobalPanel;

    /// <summary>
    /// 弹出菜单列表
    /// </summary>
    private static Dictionary<string, PopMenu> m_popMenus;

    /// <summary>
    /// 菜单条目
    /// </summary>
    private static Dictionary<string, PopMenuItem> m_popMenuItem;

    /// <summary>
    /// Must run before any menu is shown. ShowPopMenu and OnBtnMenuClick use the dictionaries it
    /// creates, and every menu is parented to the GlobalPanel it builds.
    /// </summary>
    public static void Init()
    {
        m_popMenus = new Dictionary<string, PopMenu>();
        m_popMenuItem = new Dictionary<string, PopMenuItem>();
        AddPopMenuItem(PopMenuItem.Unfocus, "Unfollow", FriendModel.DelFriend);
        AddPopMenuItem(PopMenuItem.AddBlack, "Block", FriendModel.AddBlackList);
        // Subscribe and Remark are bound to an empty action, so clicking them only hides the menu.
        AddPopMenuItem(PopMenuItem.Subscription, "Subscribe", BlankFunc);
        AddPopMenuItem(PopMenuItem.Remark, "Remark", BlankFunc);
        AddPopMenuItem(PopMenuItem.Report, "Report", FriendModel.OpenReportPanel);
        AddPopMenuItem(PopMenuItem.AddFriend, "Add as friend", FriendModel.AddFriendFunc);
        AddPopMenuItem(PopMenuItem.LookCareer, "View Career", FriendModel.GetViewPlayerByUser);
        AddPopMenuItem(PopMenuItem.AddTeam, "Corps", TeamModel.InvitePlayer);
        AddPopMenuItem(PopMenuItem.Reported, "Reported", FriendModel.OpenReported);

        // The root is stretched over the tip layer (anchors 0 to 1, zero offsets) and gets its own
        // Canvas and SortingOrderRenderer, so menus share one drawing root above that layer.
        GameObject root = new GameObject("PanelPopMenu");
        root.AddComponent<CanvasRenderer>();
        root.layer = LayerMask.NameToLayer("UI");
        RectTransform tranRoot = root.AddComponent<RectTransform>();
        tranRoot.SetParent(UIManager.GetLayer(LayerType.Tip), false);
        tranRoot.localScale = new Vector3(1, 1, 1);
        tranRoot.offsetMin = new Vector2(0, 0);
        tranRoot.offsetMax = new Vector2(0, 0);
        tranRoot.anchorMin = new Vector2(0, 0);
        tranRoot.anchorMax = new Vector2(1, 1);
        // Being the last sibling makes it draw above the earlier children of the tip layer.
        tranRoot.SetAsLastSibling();
        ExtendFuncHelper.TrySetActive(root, true);
        ExtendFuncHelper.AddMissingComponent<Canvas>(root);
        ExtendFuncHelper.AddMissingComponent<SortingOrderRenderer>(root);
        SortingOrderRenderer.RebuildAll();
        GlobalPanel = tranRoot;
    }

    /// <summary>
    /// 添加弹出菜单项
    /// </summary>
    /// <param name="name"></param>
    /// <param name="label"></param>
    /// <param name="func"></param>
    private static void AddPopMenuItem(string name, string label, System.Action<long> func)
    {
        // Dictionary.Add throws on a duplicate key, so each name can be registered only once after
        // Init creates the dictionary.
        m_popMenuItem.Add(name, new PopMenuItem()
        {
            Name = name,
            Label = label,
            Func1 = func
        });
    }

    /// <summary>
    /// 添加弹出菜单项
    /// </summary>
    /// <param name="name"></param>
    /// <param name="label"></param>
    /// <param name="func"></param>
    private static void AddPopMenuItem(string name, string label, System.Action<long, string> func)
    {
        m_popMenuItem.Add(name, new PopMenuItem()
        {
            Name = name,
            Label = label,
            Func2 = func
        });
    }

    /// <summary>
    /// 显示菜单
    /// </summary>
    /// <param name="pos"></param>
    public void Show(Vector2 pos)
    {
        // Reuses the role and name from the previous call, with a yOffset of 0.
        Show(m_roleId, m_name, pos, 0);
    }

    /// <summary>
    /// 显示菜单
    /// </summary>
    /// <param name="roleId"></param>
    /// <param name="name"></param>
    /// <param name="pos"></param>
    /// <param name="yOffset"></param>
    public void Show(long roleId, string name, Vector2 pos, int yOffset = 30)
    {
        m_roleId = roleId;
        m_name = name;
        // Brings the root back from the offscreen spot where Hide leaves it.
        Root.anchoredPosition = Vector2.zero;
        // Setting the world position fixes the x placement. pos is then converted into Root's
        // local space, and only the y of the content is replaced below.
        Content.position = pos;
        pos = (Vector2)(Root.InverseTransformPoint(pos));
        // The menu opens upward when the bottom of a downward menu (pos.y + yOffset - height)
        // would lie more than half of m_resolution.y from the centre, while the top of an upward
        // one stays inside. Example with half-height 360, pos.y -300, yOffset 30 and height 150:
        // going down gives -420, which exceeds 360, and going up gives -180, which fits. So the
        // pivot moves to the bottom, the background flips vertically and the content's bottom sits
        // at -330.
        if (Mathf.Abs(pos.y + yOffset - Content.sizeDelta.y) > UIManager.m_resolution.y * 0.5f &&
            Mathf.Abs(pos.y - yOffset + Content.sizeDelta.y) < UIManager.m_resolution.y * 0.5f)
        {
            Content.pivot = new Vector2(Content.pivot.x, 0);
            Bg.localScale = new Vector3(Bg.localScale.x, -1, Bg.localScale.z);
            Content.anchoredPosition = new Vector2(Content.anchoredPosition.x, pos.y - yOffset);
        }
        else
        {
            Content.pivot = new Vector2(Content.pivot.x, 1);
            Bg.localScale = new Vector3(Bg.localScale.x, 1, Bg.localScale.z);
            Content.anchoredPosition = new Vector2(Content.anchoredPosition.x, pos.y + yOffset);
        }
    }

    public void SetBgOpposite()
    {
        // Applies only to the bgBig3 background used by context and tab menus. It mirrors that
        // background horizontally and swaps the grid's left and right padding from 7/23 to 23/7,
        // matching the side the mirrored sprite now faces.
        if (BgImage.sprite.name == "bgBig3")
        {
            Bg.localScale = new Vector3(-Bg.localScale.x, Bg.localScale.y, Bg.localScale.z);
            ContentLayout.padding = new RectOffset(23, 7, 7, 7);
        }
    }

    /// <summary>
    /// 新建弹出菜单
    /// </summary>
    /// <param name="roleId"></param>
    /// <param name="pos"></param>
    /// <param name="items"></param>
    public static void ShowPopMenu(long roleId, Vector2 pos, params string[] items)
    {
        // The cache key joins the item names. For example, report and addFriend give
        // "report_addFriend". The same names in the same order reuse the menu already built; a
        // different order builds another one.
        string key = string.Join("_", items);
        PopMenu popMenu;
        // Only the layout is cached. The role id and name are set again by Show on every call.
        if (!m_popMenus.ContainsKey(key))
        {
            popMenu = new PopMenu();
            popMenu.Init(GlobalPanel, items);
            m_popMenus[key] = popMenu;
        }
        PopMenu menu = m_popMenus[key];
        // Passes an empty name, so Func2 actions get "" here, and uses the default yOffset of 30.
        menu.Show(roleId, "", pos);
    }

    /// <summary>
    /// 新建好友弹出菜单
    /// </summary>
    /// <param name="roleId"></param>
    /// <param name="name"></param>
    /// <param name="pos"></param>
    /// <param name="items"></param>
    public static void ShowPopMenu(long roleId, string name, Vector2 pos, params string[] items)
    {
        string key = string.Join("_", items);
        PopMenu popMenu;
        if (!m_popMenus.ContainsKey(key))
        {
            popMenu = new PopMenu();
            popMenu.Init(GlobalPanel, items);
            m_popMenus[key] = popMenu;
        }
        PopMenu menu = m_popMenus[key];
        // Same cache as the overload above, but passes the caller's name through to Func2 actions.
        menu.Show(roleId, name, pos);
    }

    /// <summary>
    /// 创建下拉菜单
    /// </summary>
    /// <param name="width"></param>
    /// <param name="onItemClick"></param>
    /// <param name="postion"></param>
    /// <param name="offset"></param>
    /// <param name="items"></param>
    /// <returns></returns>
    public static PopMenu CreateDropList(int width, System.Action<PopMenuItem> onItemClick, Vector3 postion, Vector3 offset, params PopMenuItem[] items)
    {
        // Not cached: every call builds a new hierarchy, and Hide destroys it.
        PopMenu menu = new PopMenu();
        menu.Init(GlobalPanel, width, onItemClick, postion, offset, items);
        return menu;
    }

    /// <summary>
    /// 创建tab菜单
    /// </summary>
    /// <param name="group"></param>
    /// <param name="items"></param>
    /// <returns></returns>
    public static PopMenu CreateTabs(ToggleGroup group, params PopMenuItem[] items)
    {
        // Not cached either. The tab Init ends by hiding the menu, so the caller must show it.
        PopMenu menu = new PopMenu();
        menu.Init(GlobalPanel, group, items);
        return menu;
    }

    /// <summary>
    /// 创建tab菜单
    /// </summary>
    /// <param name="group"></param>
    /// <param name="items"></param>
    /// <returns></returns>
    public static PopMenu CreateTabs(ToggleGroup group, List<PopMenuItem> items)
    {
        PopMenu menu = new PopMenu();
        menu.Init(GlobalPanel, group, items.ToArray());
        return menu;
    }

    /// <summary>
    /// 隐藏菜单
    /// </summary>
    public void Hide()
    {
        // A drop list is destroyed, so that PopMenu object cannot be shown again. Other menus only
        // move to y 1000 and stay built; Show resets their position to zero.
        if (Root.name == PopMenuName)
            GameObject.Destroy(Root.gameObject);
        else
            Root.anchoredPosition = new Vector2(0, 1000);
    }

    private void OnBtnMenuClick(GameObject target, PointerEventData eventData)
    {
        // Buttons carry their PopMenuItem.Name, so the GameObject name is the registry key. A name
        // that has no registered entry just hides the menu.
        string name = target.name;
        if (m_popMenuItem.ContainsKey(name))
        {
            PopMenuItem option = m_popMenuItem[name];
            // The role id and name used here are the ones stored by the last Show.
            if (option.Func1 != null)
            {
                option.Func1(m_roleId);
            }
            if (option.Func2 != null)
            {
                option.Func2(m_roleId, m_name);
            }
        }
        // Hides after every handled click, whether or not an action ran.
        Hide();
    }

    /// <summary>
    /// Builds a context menu: a transparent cover that closes on click, an auto-sized one-column
    /// grid of 145x39 cells, a mirrored sliced background, and one button per registered item name.
    /// The menu ends hidden until Show places it.
    /// </summary>
    private void Init(Transform parent,params string[] items)
    {
        RectTransform menuRoot = new GameObject(TabMenuName).AddComponent<RectTransform>();
        EventSystemListener.Get(menuRoot).SetPointerClickHandle(OnCloseClick);
        menuRoot.anchorMin = Vector2.zero;
        menuRoot.anchorMax = Vector2.one;
        menuRoot.anchoredPosition = Vector2.zero;
        menuRoot.sizeDelta = Vector2.zero;

        Image cover = menuRoot.gameObject.AddComponent<Image>();
        // Alpha 0 keeps the cover invisible while the Image can still take the click that closes
        // the menu.
        cover.color = new Color(1, 1, 1, 0);
        menuRoot.SetParent(parent, false);
        Root = menuRoot;

        RectTransform content = new GameObject("content").AddComponent<RectTransform>();
        content.anchoredPosition = Vector2.zero;
        // With the pivot at the top right, the content hangs down and to the left of its position.
        // Show later changes only the y pivot.
        content.pivot = Vector2.one;
        content.gameObject.AddComponent<CanvasRenderer>();
        // The size fitter and grid together size the content to its buttons. With 3 items the
        // height is 7 + 3×39 + 2×5 + 7 = 141 and the width is 7 + 145 + 23 = 175.
        ContentSizeFitter sizeFitter = content.gameObject.AddComponent<ContentSizeFitter>();
        sizeFitter.horizontalFit = ContentSizeFitter.FitMode.PreferredSize;
        sizeFitter.verticalFit = ContentSizeFitter.FitMode.PreferredSize;
        GridLayoutGroup layout = content.gameObject.AddComponent<GridLayoutGroup>();
        layout.padding = new RectOffset(7, 23, 7, 7);
        layout.cellSize = new Vector2(145, 39);
        layout.spacing = new Vector2(0, 5);
        layout.constraint = GridLayoutGroup.Constraint.FixedColumnCount;
        layout.constraintCount = 1;
        content.SetParent(menuRoot, false);
        Content = content;
        ContentLayout = layout;

        RectTransform bg = new GameObject("bg").AddComponent<RectTransform>();
        bg.anchorMin = Vector2.zero;
        bg.anchorMax = Vector2.one;
        bg.anchoredPosition = Vector2.zero;
        bg.sizeDelta = Vector2.zero;
        // An x scale of -1 mirrors the background sprite; SetBgOpposite flips it back.
        bg.localScale = new Vector3(-1, 1, 1);
        // ignoreLayout keeps the grid from treating the background as a cell, while its 0 to 1
        // anchors stretch it over the whole content.
        bg.gameObject.AddComponent<LayoutElement>().ignoreLayout = true;
        Image bgImg = bg.gameObject.AddComponent<Image>();
        ExtendFuncHelper.SetSprite(bgImg, ResourceManager.LoadSprite("Common2", "bgBig3"));
        bgImg.type = Image.Type.Sliced;
        bg.SetParent(content, false);
        Bg = bg;
        BgImage = bgImg;

        for (int i = 0; i < items.Length; i++)
        {
            // Names missing from the registry are skipped without error, so the menu can end up
            // with fewer buttons than names given.
            if (m_popMenuItem.ContainsKey(items[i]))
            {
                PopMenuItem option = m_popMenuItem[items[i]];
                // The button is named after the item so OnBtnMenuClick can find its action again.
                RectTransform btn = new GameObject(option.Name).AddComponent<RectTransform>();
                Image btnImg = btn.gameObject.AddComponent<Image>();
                ExtendFuncHelper.SetSprite(btnImg, ResourceManager.LoadSprite("Common2", "bgSmall5"));
                btnImg.type = Image.Type.Sliced;
                btn.gameObject.AddComponent<Button>();
                btn.SetParent(content, false);
                EventSystemListener.Get(btn).SetPointerClickHandle(OnBtnMenuClick);

                RectTransform txt = new GameObject("Text").AddComponent<RectTransform>();
                txt.anchoredPosition = Vector2.zero;
                txt.sizeDelta = new Vector2(100, 30);
                txt.SetParent(btn, false);

                Text text = txt.gameObject.AddComponent<Text>();
                text.text = option.Label;
                text.fontSize = 20;
                text.font = ResourceManager.LoadFont("Normal");
                text.color = new Color32(191, 191, 191, 255);
                // Overflow lets labels longer than the 100x30 text box spill out instead of
                // wrapping or being cut off.
                text.horizontalOverflow = HorizontalWrapMode.Overflow;
                text.verticalOverflow = VerticalWrapMode.Overflow;
                text.alignment = TextAnchor.MiddleCenter;
            }
        }
        // The root is named "popMenu", so Hide moves it offscreen rather than destroying it.
        Hide();
    }

    /// <summary>
    /// Drop list variant. The root is named "dropList" so Hide destroys it. Cells are width by 44
    /// with 4 units of padding. The content goes to the given world position and is then shifted by
    /// offset in anchored space.
    /// </summary>
    private void Init(Transform parent, int width, System.Action<PopMenuItem> onItemClick, Vector3 postion, Vector3 offset, params PopMenuItem[] items)
    {
        RectTransform menuRoot = new GameObject(PopMenuName).AddComponent<RectTransform>();
        EventSystemListener.Get(menuRoot).SetPointerClickHandle(OnCloseClick);
        menuRoot.SetParent(parent, false);
        menuRoot.anchorMin = Vector2.zero;
        menuRoot.anchorMax = Vector2.one;
        menuRoot.anchoredPosition = Vector2.zero;
        menuRoot.sizeDelta = Vector2.zero;
        Image cover = menuRoot.gameObject.AddComponent<Image>();
        cover.color = new Color(1, 1, 1, 0);
        Root = menuRoot;

        RectTransform content = new GameObject("content").AddComponent<RectTransform>();
        content.anchoredPosition = Vector2.zero;
        content.pivot = Vector2.one;
        content.gameObject.AddComponent<CanvasRenderer>();
        ContentSizeFitter sizeFitter = content.gameObject.AddComponent<ContentSizeFitter>();
        sizeFitter.horizontalFit = ContentSizeFitter.FitMode.PreferredSize;
        sizeFitter.verticalFit = ContentSizeFitter.FitMode.PreferredSize;
        GridLayoutGroup layout = content.gameObject.AddComponent<GridLayoutGroup>();
        layout.padding = new RectOffset(4, 4, 4, 4);
        layout.cellSize = new Vector2(width, 44);
        layout.spacing = new Vector2(0, 0);
        layout.constraint = GridLayoutGroup.Constraint.FixedColumnCount;
        layout.constraintCount = 1;
        content.SetParent(menuRoot, false);
        Content = content;
        ContentLayout = layout;
        Content.position = postion;
        // The offset is applied after the world placement. For example, (0, -20, 0) moves the list
        // 20 units down within its parent.
        Content.anchoredPosition3D += offset;

        RectTransform bg = new GameObject("bg").AddComponent<RectTransform>();
        bg.anchorMin = Vector2.zero;
        bg.anchorMax = Vector2.one;
        bg.anchoredPosition = Vector2.zero;
        bg.sizeDelta = Vector2.zero;
        bg.localScale = new Vector3(1, 1, 1);
        bg.gameObject.AddComponent<LayoutElement>().ignoreLayout = true;
        Image bgImg = bg.gameObject.AddComponent<Image>();
        ExtendFuncHelper.SetSprite(bgImg, ResourceManager.LoadSprite("Common2", "bgSmall1"));
        bgImg.type = Image.Type.Sliced;
        bg.SetParent(content, false);
        Bg = bg;
        BgImage = bgImg;

        // Items come from the caller, not the registry, and the list is not hidden at the end, so
        // it is visible as soon as it is created.
        for (int i = 0; i < items.Length; i++)
        {
            // The closure captures a fresh object for each button rather than i. The loop shares a
            // single i across all iterations, and by click time it would point past the end of
            // items.
            var context = new
            {
                popMenu = this,
                option = items[i],
            };
            RectTransform btn = new GameObject(context.option.Name).AddComponent<RectTransform>();
            Image btnImg = btn.gameObject.AddComponent<Image>();
            ExtendFuncHelper.SetSprite(btnImg, ResourceManager.LoadSprite("Common2", "bgSmall8"));
            btnImg.type = Image.Type.Sliced;
            btn.gameObject.AddComponent<Button>();
            btn.SetParent(content, false);
            EventSystemListener.Get(btn).SetPointerClickHandle(OnBtnMenuClick);
            EventSystemListener.Get(btn).SetPointerClickHandle((go, ped) =>
            {
                // onItemClick may be null. The clicked item is handed back as a copy, since
                // PopMenuItem is a struct.
                if (onItemClick != null)
                {
                    onItemClick(context.option);
                }
            });

            RectTransform txt = new GameObject("Text").AddComponent<RectTransform>();
            txt.anchoredPosition = new Vector2(0, 0);
            txt.sizeDelta = new Vector2(100, 30);
            txt.SetParent(btn, false);

            Text text = txt.gameObject.AddComponent<Text>();
            text.text = context.option.Label;
            text.fontSize = 20;
            text.font = ResourceManager.LoadFont("Normal");
            text.color = new Color32(191, 191, 191, 255);
            text.horizontalOverflow = HorizontalWrapMode.Overflow;
            text.verticalOverflow = VerticalWrapMode.Overflow;
            text.alignment = TextAnchor.MiddleCenter;
        }
    }

    /// <summary>
    /// Tab variant. It has the same layout as the context menu, but each button carries a Toggle in
    /// the given group with a Checkmark image as its on-state graphic. The toggles are collected in
    /// Toggles for the caller.
    /// </summary>
    private void Init(Transform parent, ToggleGroup group, PopMenuItem[] items)
    {
        RectTransform menuRoot = new GameObject("tab").AddComponent<RectTransform>();
        // The cover's handler also only hides the menu.
        EventSystemListener.Get(menuRoot).SetPointerClickHandle(OnTabBtnClick);
        menuRoot.anchorMin = Vector2.zero;
        menuRoot.anchorMax = Vector2.one;
        menuRoot.anchoredPosition = Vector2.zero;
        menuRoot.sizeDelta = Vector2.zero;

        Image cover = menuRoot.gameObject.AddComponent<Image>();
        cover.color = new Color(1, 1, 1, 0);
        menuRoot.SetParent(parent, false);
        Root = menuRoot;

        RectTransform content = new GameObject("content").AddComponent<RectTransform>();
        content.anchoredPosition = Vector2.zero;
        content.pivot = Vector2.one;
        content.gameObject.AddComponent<CanvasRenderer>();
        ContentSizeFitter sizeFitter = content.gameObject.AddComponent<ContentSizeFitter>();
        sizeFitter.horizontalFit = ContentSizeFitter.FitMode.PreferredSize;
        sizeFitter.verticalFit = ContentSizeFitter.FitMode.PreferredSize;
        GridLayoutGroup layout = content.gameObject.AddComponent<GridLayoutGroup>();
        layout.padding = new RectOffset(7, 23, 7, 7);
        layout.cellSize = new Vector2(145, 39);
        layout.spacing = new Vector2(0, 5);
        layout.constraint = GridLayoutGroup.Constraint.FixedColumnCount;
        layout.constraintCount = 1;
        content.SetParent(menuRoot, false);
        Content = content;
        ContentLayout = layout;

        RectTransform bg = new GameObject("bg").AddComponent<RectTransform>();
        bg.anchorMin = Vector2.zero;
        bg.anchorMax = Vector2.one;
        bg.anchoredPosition = Vector2.zero;
        bg.sizeDelta = Vector2.zero;
        bg.localScale = new Vector3(-1, 1, 1);
        bg.gameObject.AddComponent<LayoutElement>().ignoreLayout = true;
        Image bgImg = bg.gameObject.AddComponent<Image>();
        ExtendFuncHelper.SetSprite(bgImg, ResourceManager.LoadSprite("Common2", "bgBig3"));
        bgImg.type = Image.Type.Sliced;
        bg.SetParent(content, false);
        Bg = bg;
        BgImage = bgImg;

        m_toggles = new List<Toggle>();
        for (int i = 0; i < items.Length; i++)
        {
            PopMenuItem option = items[i];
            RectTransform btn = new GameObject(option.Name).AddComponent<RectTransform>();
            Image btnImg = btn.gameObject.AddComponent<Image>();
            ExtendFuncHelper.SetSprite(btnImg, ResourceManager.LoadSprite("Common2", "toggle2_normal"));
            btnImg.type = Image.Type.Sliced;
            Toggle toggle = btn.gameObject.AddComponent<Toggle>();
            btn.SetParent(content, false);
            // Clicks still go through OnBtnMenuClick. A tab whose Name matches a registered key
            // also runs that action, and every click hides the menu.
            EventSystemListener.Get(btn).SetPointerClickHandle(OnBtnMenuClick);

            RectTransform checkmark = new GameObject("Checkmark").AddComponent<RectTransform>();
            checkmark.anchorMin = Vector2.zero;
            checkmark.anchorMax = Vector2.one;
            checkmark.anchoredPosition = Vector2.zero;
            checkmark.sizeDelta = Vector2.zero;
            checkmark.SetParent(btn, false);
            Image checkImg = checkmark.gameObject.AddComponent<Image>();
            ExtendFuncHelper.SetSprite(checkImg, ResourceManager.LoadSprite("Common2", "toggle2_selected"));
            checkImg.type = Image.Type.Sliced;
            // The toggle shows checkImg only while it is on, and the group lets only one toggle in
            // it be on at a time.
            toggle.graphic = checkImg;
            toggle.group = group;
            m_toggles.Add(toggle);

            RectTransform txt = new GameObject("Text").AddComponent<RectTransform>();
            txt.anchoredPosition = Vector2.zero;
            txt.sizeDelta = new Vector2(100, 30);
            txt.SetParent(btn, false);

            Text text = txt.gameObject.AddComponent<Text>();
            text.text = option.Label;
            text.fontSize = 20;
            text.font = ResourceManager.LoadFont("Normal");
            text.color = new Color32(191, 191, 191, 255);
            text.horizontalOverflow = HorizontalWrapMode.Overflow;
            text.verticalOverflow = VerticalWrapMode.Overflow;
            text.alignment = TextAnchor.MiddleCenter;
        }
        // The root is named "tab", so Hide moves it offscreen instead of destroying it.
        Hide();
    }

    /// <summary>
    /// Empty action for entries that only close the menu.
    /// </summary>
    private static void BlankFunc(long roleId) { }

    /// <summary>
    /// Fires for clicks on the transparent cover outside the buttons.
    /// </summary>
    private void OnCloseClick(GameObject target, PointerEventData eventData)
    {
        Hide();
    }

    private void OnTabBtnClick(GameObject target, PointerEventData eventData)
    {
        Hide();
    }
}
