/*
 * Two list-cell renderers that draw one bag entry. OnSetData unpacks a p_item or ItemInfo into a
 * count and an item id, and shows or hides the count label. It then passes the id to
 * SetItemVo(int), which looks up the config line and hands it to SetItemVo(ConfigItemLine). That
 * overload picks the background sprite by grade, the icon atlas and scale, and whether the
 * practice badge shows. Child widgets are cached once by Init, guarded by m_init, so SetItemVo
 * also works when it is called before Awake. The activity variant follows the same path but sizes
 * each icon to its sprite and uses its own scale for each kind of item.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// backpack unit
/// </summary>
public class ItemBagCell : ItemRender {

    /// <summary>
    /// Image on the cell root itself, which carries the grade background; it may be null when the
    /// root has no Image, hence the null checks before each sprite change.
    /// </summary>
    private Image ImgIconbg;
    private Image imgIcon;
    private Text txtCnt;
    /// <summary>
    /// Optional label that SetItemNameAndPicture fills in on first use from a "name" child; it
    /// stays null when the prefab has no such child.
    /// </summary>
    private Text txtItemName;
    /// <summary>
    /// Badge shown only for exp-subtype items; its sprite is chosen by the first UseParam field.
    /// </summary>
    private Image imgPratice;

    /// <summary>
    /// Set once Init has cached the children; both Awake and SetItemVo check it, so whichever runs
    /// first does the lookup and it is never repeated.
    /// </summary>
    private bool m_init;
    public override void Awake()
    {
        if (!m_init)
        {
            Init();
        }
    }
    private void Init()
    {
        m_init = true;
        // The prefab must contain item_img, count_txt and pratice_img_1 children, each holding the
        // component fetched here.
        ImgIconbg = m_tran.GetComponent<Image>();
        imgIcon = m_tran.Find("item_img").GetComponent<Image>();
        txtCnt = m_tran.Find("count_txt").GetComponent<Text>();
        imgPratice = m_tran.Find("pratice_img_1").GetComponent<Image>();
    }
    protected override void OnSetData(object data)
    {
        // Count and id stay 0 when data is neither p_item nor ItemInfo, so non-null data of
        // another type shows the icon, hides the count and looks up item id 0.
        int _Cnt = 0;
        int _ItemId = 0;
        if (data is p_item)
        {
            _Cnt = (data as p_item).item_cnt;
            _ItemId = (data as p_item).item_id;

        }else if (data is ItemInfo)
        {
            _Cnt = (data as ItemInfo).cnt;
            _ItemId = (data as ItemInfo).ID;
        }
        // Null data blanks the cell by hiding icon, count and badge, but leaves the background
        // sprite and the name text as they were.
        if (data == null)
        {
            ExtendFuncHelper.TrySetActive(imgIcon.gameObject, false);
            ExtendFuncHelper.TrySetActive(txtCnt.gameObject, false);
            ExtendFuncHelper.TrySetActive(imgPratice.gameObject, false);

        }
        else
        {
            ExtendFuncHelper.TrySetActive(imgIcon.gameObject, true);
            // A count of 0 or below hides the label instead of showing "0"; for example, item_cnt
            // 3 shows "3".
            if (_Cnt > 0)
            {
                ExtendFuncHelper.TrySetActive(txtCnt.gameObject, true);
                txtCnt.text = _Cnt.ToString();
            }
            else
            {
                ExtendFuncHelper.TrySetActive(txtCnt.gameObject, false);
            }
            // If this lookup yields no config line, the null branch of SetItemVo hides the count
            // label that was just shown.
            SetItemVo(_ItemId);
        }
    }
    /// <summary>
    /// settings items
    /// </summary>
    public void SetItemVo(int itemId)
    {
        // Resolves the config line by id and delegates; all drawing happens in the ConfigItemLine
        // overload.
        var itemData = ItemDataManager.GetItem(itemId);
        SetItemVo(itemData);
    }

    /// <summary>
    /// settings items
    /// </summary>
    public void SetItemVo(ConfigItemLine itemData)
    {
        // Initialising here lets callers fill a cell directly, before Unity has run Awake on it.
        if (!m_init)
        {
            Init();
        }
        // No config line: icon, count and badge are hidden and the background falls back to the
        // grade-1 sprite.
        if (itemData == null)
        {
            ExtendFuncHelper.TrySetActive(imgIcon.gameObject,false);
            ExtendFuncHelper.TrySetActive(txtCnt.gameObject, false);
            ExtendFuncHelper.TrySetActive(imgPratice.gameObject, false);
            if(ImgIconbg!=null)
                ExtendFuncHelper.SetSprite(ImgIconbg, ResourceManager.LoadSprite("Icon", "item_cell_bg_1"));
        }
        else
        {
            // Scale is reset first because cells are reused and an earlier call may have left 0.9;
            // only the hero and exp-card branches shrink it again.
            imgIcon.transform.localScale = Vector3.one;
            ExtendFuncHelper.TrySetActive(imgIcon.gameObject, true);
            // The sprite name is built from the grade, so Grade 3 loads "item_cell_bg_3" from the
            // Icon atlas.
            if (ImgIconbg != null)
                ExtendFuncHelper.SetSprite(ImgIconbg, ResourceManager.LoadSprite("Icon","item_cell_bg_"+ itemData.Grade));
            // Exp-subtype cards carry a semicolon-separated UseParam. Its first field picks the
            // badge sprite and decides whether the second field is a hero id ("1") or an item id
            // (anything else). For example, "1;1005" loads badge "bag_pratice_1" and the portrait
            // of hero 1005.
            if (itemData.SubType == Consts.s_item_subtype_exp && itemData is ConfigItemOtherLine)
            {
                ConfigItemOtherLine info = (itemData as ConfigItemOtherLine);
                // UseParam needs at least two fields and an integer second field for the lookups
                // below.
                string[] usePars = info.UseParam.Split(';');
                ExtendFuncHelper.TrySetActive(imgPratice.gameObject, true);
                ExtendFuncHelper.SetSprite(imgPratice, ResourceManager.LoadSprite("Icon", "bag_pratice_"+ usePars[0]));
                if (usePars[0] == "1")
                {
                    // Hero portraits come from the Role atlas and are drawn at 0.9 scale; when the
                    // hero is not found, a config error with the item ID and raw UseParam is
                    // logged and the icon keeps its previous sprite.
                    var c = ConfigManager.GetConfig<ConfigHero>().GetLine(int.Parse(usePars[1]));
                    if (c != null)
                    {
                        ExtendFuncHelper.SetSprite(imgIcon, ResourceManager.LoadSprite("Role", c.Icon));
                        imgIcon.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
                    }
                    else
                    {
                        Logger.Error(string.Format("体验卡UseParam 配置错误:ID={0},UseParam={1}", info.ID, info.UseParam));
                    }

                }
                else
                {
                    // For any other first field, the second field is an item id whose Icon is
                    // loaded from the Icon atlas.
                    var c = ItemDataManager.GetItem(int.Parse(usePars[1]));
                    if (c != null)
                    {
                        ExtendFuncHelper.SetSprite(imgIcon, ResourceManager.LoadSprite("Icon", c.Icon));
                        imgIcon.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
                    }
                    else
                    {
                        Logger.Error(string.Format("体验卡UseParam 配置错误:ID={0},UseParam={1}", info.ID, info.UseParam));
                    }
                }
            }else if (itemData is ConfigItemHeroLine)
            {
                // Hero items hide the badge and use their own Icon from the Role atlas at 0.9
                // scale.
                ExtendFuncHelper.TrySetActive(imgPratice.gameObject, false);
                ExtendFuncHelper.SetSprite(imgIcon, ResourceManager.LoadSprite("Role", itemData.Icon));
                imgIcon.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
            }
            else
            {
                // Every other item hides the badge and keeps the scale of 1 set above.
                ExtendFuncHelper.TrySetActive(imgPratice.gameObject, false);
                ExtendFuncHelper.SetSprite(imgIcon, ResourceManager.LoadSprite("Icon", itemData.Icon));
            }
            // The name is written only when a config line exists, so a null line leaves the old
            // name in place.
            SetItemNameAndPicture(itemData.DispName);
            
        }
    }

    private void SetItemNameAndPicture(string s)
    {
        // The label is cached once found; without a "name" child the text is simply dropped.
        if(txtItemName == null && m_tran.Find("name") != null)
        {
            txtItemName = m_tran.Find("name").GetComponent<Text>();
        }
        if (txtItemName != null)
        {
            txtItemName.text = s;
        }
    }
    

    /// <summary>
    /// Overrides the count shown by OnSetData with the same rule: positive values are shown and
    /// zero or less hides the label. txtCnt must already be cached by Awake or SetItemVo.
    /// </summary>
    public void SetNum(int num)
    {
        if (num > 0)
        {
            ExtendFuncHelper.TrySetActive(txtCnt.gameObject, true);
            txtCnt.text = num.ToString();
        }
        else
        {
            ExtendFuncHelper.TrySetActive(txtCnt.gameObject, false);
        }
    }
}

/// <summary>
/// Activity Backpack unit
/// </summary>
public class ItemBagCellActivity : ItemRender
{

    private Image ImgIconbg;
    private Image imgIcon;
    private Text txtCnt;
    private Text txtItemName;
    private Image imgPratice;

    private bool m_init;
    public override void Awake()
    {
        if (!m_init)
        {
            Init();
        }
    }
    private void Init()
    {
        m_init = true;
        // Uses the same child layout as ItemBagCell, so the same three named children must exist.
        ImgIconbg = m_tran.GetComponent<Image>();
        imgIcon = m_tran.Find("item_img").GetComponent<Image>();
        txtCnt = m_tran.Find("count_txt").GetComponent<Text>();
        imgPratice = m_tran.Find("pratice_img_1").GetComponent<Image>();
    }
    /// <summary>
    /// Unpacks the data exactly as ItemBagCell does; only the icon sizing in SetItemVo differs.
    /// </summary>
    protected override void OnSetData(object data)
    {
        int _Cnt = 0;
        int _ItemId = 0;
        if (data is p_item)
        {
            _Cnt = (data as p_item).item_cnt;
            _ItemId = (data as p_item).item_id;

        }
        else if (data is ItemInfo)
        {
            _Cnt = (data as ItemInfo).cnt;
            _ItemId = (data as ItemInfo).ID;
        }
        if (data == null)
        {
            ExtendFuncHelper.TrySetActive(imgIcon.gameObject, false);
            ExtendFuncHelper.TrySetActive(txtCnt.gameObject, false);
            ExtendFuncHelper.TrySetActive(imgPratice.gameObject, false);

        }
        else
        {
            ExtendFuncHelper.TrySetActive(imgIcon.gameObject, true);
            if (_Cnt > 0)
            {
                ExtendFuncHelper.TrySetActive(txtCnt.gameObject, true);
                txtCnt.text = _Cnt.ToString();
            }
            else
            {
                ExtendFuncHelper.TrySetActive(txtCnt.gameObject, false);
            }
            SetItemVo(_ItemId);
        }
    }
    /// <summary>
    /// settings items
    /// </summary>
    public void SetItemVo(int itemId)
    {
        var itemData = ItemDataManager.GetItem(itemId);
        SetItemVo(itemData);
    }

    /// <summary>
    /// settings items
    /// </summary>
    public void SetItemVo(ConfigItemLine itemData)
    {
        // Lets the cell be filled before Awake, as in ItemBagCell.
        if (!m_init)
        {
            Init();
        }
        if (itemData == null)
        {
            ExtendFuncHelper.TrySetActive(imgIcon.gameObject, false);
            ExtendFuncHelper.TrySetActive(txtCnt.gameObject, false);
            ExtendFuncHelper.TrySetActive(imgPratice.gameObject, false);
            if (ImgIconbg != null)
                ExtendFuncHelper.SetSprite(ImgIconbg, ResourceManager.LoadSprite("Icon", "item_cell_bg_1"));
        }
        else
        {
            // Every branch below sets its own scale and calls SetNativeSize, so the icon rect
            // first matches the sprite's pixel size and is then scaled; for example, a hero
            // portrait shows at 54% of its native size.
            imgIcon.transform.localScale = Vector3.one;
            ExtendFuncHelper.TrySetActive(imgIcon.gameObject, true);
            if (ImgIconbg != null)
                ExtendFuncHelper.SetSprite(ImgIconbg, ResourceManager.LoadSprite("Icon", "item_cell_bg_" + itemData.Grade));
            if (itemData.SubType == Consts.s_item_subtype_exp && itemData is ConfigItemOtherLine)
            {
                ConfigItemOtherLine info = (itemData as ConfigItemOtherLine);
                string[] usePars = info.UseParam.Split(';');
                ExtendFuncHelper.TrySetActive(imgPratice.gameObject, true);
                ExtendFuncHelper.SetSprite(imgPratice, ResourceManager.LoadSprite("Icon", "bag_pratice_" + usePars[0]));
                if (usePars[0] == "1")
                {
                    var c = ConfigManager.GetConfig<ConfigHero>().GetLine(int.Parse(usePars[1]));
                    if (c != null)
                    {
                        ExtendFuncHelper.SetSprite(imgIcon, ResourceManager.LoadSprite("Role", c.Icon));
                        // A hero experience card shows the portrait at 0.54, the same size as a
                        // hero item.
                        imgIcon.transform.localScale = new Vector3(0.54f, 0.54f, 0.54f);
                        imgIcon.SetNativeSize();
                    }
                    else
                    {
                        Logger.Error(string.Format("体验卡UseParam 配置错误:ID={0},UseParam={1}", info.ID, info.UseParam));
                    }

                }
                else
                {
                    var c = ItemDataManager.GetItem(int.Parse(usePars[1]));
                    if (c != null)
                    {
                        ExtendFuncHelper.SetSprite(imgIcon, ResourceManager.LoadSprite("Icon", c.Icon));
                        // An item experience card shows the target item's icon at 0.8.
                        imgIcon.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                        imgIcon.SetNativeSize();
                    }
                    else
                    {
                        Logger.Error(string.Format("体验卡UseParam 配置错误:ID={0},UseParam={1}", info.ID, info.UseParam));
                    }
                }
            }
            else if (itemData is ConfigItemHeroLine)
            {
                ExtendFuncHelper.TrySetActive(imgPratice.gameObject, false);
                ExtendFuncHelper.SetSprite(imgIcon, ResourceManager.LoadSprite("Role", itemData.Icon));
                imgIcon.transform.localScale = new Vector3(0.54f, 0.54f, 0.54f);
                imgIcon.SetNativeSize();
            }
            else if(itemData is ConfigItemHeroSkinLine || itemData is ConfigItemWeaponSkinLine || itemData is ConfigItemRuneLine)
            {
                // Hero skins, weapon skins and runes come from the Icon atlas at 0.8 scale.
                ExtendFuncHelper.TrySetActive(imgPratice.gameObject, false);
                ExtendFuncHelper.SetSprite(imgIcon, ResourceManager.LoadSprite("Icon", itemData.Icon));
                imgIcon.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                imgIcon.SetNativeSize();
            }
            else if (itemData.Type == "MONEY")
            {
                // Checked after the class tests, so a skin or rune line whose Type is "MONEY"
                // still gets 0.8; only the remaining MONEY lines get 0.55.
                ExtendFuncHelper.TrySetActive(imgPratice.gameObject, false);
                ExtendFuncHelper.SetSprite(imgIcon, ResourceManager.LoadSprite("Icon", itemData.Icon));
                imgIcon.transform.localScale = new Vector3(0.55f, 0.55f, 0.55f);
                imgIcon.SetNativeSize();
            }
            else
            {
                // All other items use their native size at full scale.
                ExtendFuncHelper.TrySetActive(imgPratice.gameObject, false);
                ExtendFuncHelper.SetSprite(imgIcon, ResourceManager.LoadSprite("Icon", itemData.Icon));
                imgIcon.transform.localScale = new Vector3(1f, 1f, 1f);
                imgIcon.SetNativeSize();
            }
            // As in ItemBagCell, the name is updated only when a config line exists.
            SetItemNameAndPicture(itemData.DispName);

        }
    }

    private void SetItemNameAndPicture(string s)
    {
        if (txtItemName == null && m_tran.Find("name") != null)
        {
            txtItemName = m_tran.Find("name").GetComponent<Text>();
        }
        if (txtItemName != null)
        {
            txtItemName.text = s;
        }
    }


    /// <summary>
    /// Same rule as ItemBagCell.SetNum: a positive count is shown and zero or less hides the label.
    /// </summary>
    public void SetNum(int num)
    {
        if (num > 0)
        {
            ExtendFuncHelper.TrySetActive(txtCnt.gameObject, true);
            txtCnt.text = num.ToString();
        }
        else
        {
            ExtendFuncHelper.TrySetActive(txtCnt.gameObject, false);
        }
    }
}
