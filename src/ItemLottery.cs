/*
 * Renders one lottery prize cell from a ConfigLotteryLine. It looks up the item by the first
 * ItemId entry, then sets the icon, name, an optional sign and the background, and toggles a
 * highlight effect on selection. Awake caches child references and registers a long-press tip
 * callback, which reads the item cached by OnSetData. isFitItemId matches the cell against an item
 * id and count.
 */
using UnityEngine.UI;
using UnityEngine;
using DG.Tweening;

public class ItemLottery : ItemRender
{
    private Image Icon;
    private Image IconBg;
    private Text textName;
    private Text textSign;
    private GameObject Sign;
    public ConfigLotteryLine m_cfg;
    private GameObject mEffectTf;
    private ConfigItemLine _item;

    public override void Awake()
    {
        this.Icon = base.transform.Find("Icon").GetComponent<Image>();
        this.IconBg = base.transform.Find("IconBg").GetComponent<Image>();
        this.textName = base.transform.Find("textName").GetComponent<Text>();
        this.Sign = base.transform.Find("Sign").gameObject;
        this.textSign = base.transform.Find("Sign/textSign").GetComponent<Text>();
        this.mEffectTf = base.transform.Find("EffectBg").gameObject;
        // The highlight starts hidden; only OnSelect turns it on.
        ExtendFuncHelper.TrySetActive(this.mEffectTf, false);

        var tb = MiniTipsManager.get(this.Icon.gameObject);
        tb.miniTipsLongPressedDataFunc = OnGetItemDataFunc;
    }
    protected override void OnSetData(object data)
    {
        m_cfg = data as ConfigLotteryLine;

        if (m_cfg == null) return;

        // ItemId[0] is the item id; if the lookup fails the method returns early, so the cell
        // keeps its previous icon, text and background.
        var item = ItemDataManager.GetItem((int)m_cfg.ItemId[0]);
        if (item == null) return;
        _item = item;

        ItemDataManager.SetItemIcon(Icon, _item, true);

        // Hero items get a smaller scale (0.58) than other items (0.68); SetNativeSize then sizes
        // the rect to the sprite, and the scale still applies on top of that.
        if(item is ConfigItemHeroLine)
        {
            Icon.transform.localScale = new UnityEngine.Vector3(0.58f,0.58f,1);
        }
        else
        {
            Icon.transform.localScale = new UnityEngine.Vector3(0.68f, 0.68f, 1);
        }
        Icon.SetNativeSize();

        textName.text = m_cfg.Name;

        // Only IsRarity equal to 2 shows the sign; any other value hides it, so a reused cell
        // never keeps a stale sign.
        if(m_cfg.IsRarity == 2)
        {
            ExtendFuncHelper.TrySetActive(Sign, true);
            textSign.text = m_cfg.Sign;
        }
        else
        {
            ExtendFuncHelper.TrySetActive(Sign, false);
        }

        // BackGround 2 picks lottery_bg2 from the Lottery atlas; every other value falls back to
        // lottery_bg1.
        if (m_cfg.BackGround == 2 )
        {
            ExtendFuncHelper.SetSprite(this.IconBg, ResourceManager.LoadSprite("Lottery", "lottery_bg2"), "");
        }
        else
        {
            ExtendFuncHelper.SetSprite(this.IconBg, ResourceManager.LoadSprite("Lottery", "lottery_bg1"), "");
        }


    }

    public void OnSelect(bool isSelect)
    {
        ExtendFuncHelper.TrySetActive(mEffectTf, isSelect);
    }

    /// <summary>
    /// 检查是否是该物品
    /// </summary>
    public bool isFitItemId(int itemId,int cnt)
    {
        if (m_cfg == null)
            return false;

        // Matches only when ItemId[0] equals itemId and ItemId[1] equals cnt.
        return m_cfg.ItemId[0] == itemId && m_cfg.ItemId[1] == cnt;

    }

    /// <summary>
    /// Runs on a long press of the icon and returns null until OnSetData has resolved an item.
    /// </summary>
    MiniTipsData OnGetItemDataFunc(GameObject go)
    {
        if (_item == null) { return null; }
        return new MiniTipsData()
        {
            name = _item.DispName,
            dec = _item.Desc
        };
    }

}
