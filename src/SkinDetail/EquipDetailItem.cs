/*
 * Item renders that each draw one list entry from the data passed to OnSetData. BuyOption feeds
 * the buy-option label and the bonus entry with its bought mark. PropRenderInfo feeds the stat
 * row, with two progress bars and value text. A plain sprite name feeds the star image.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.EventSystems;

namespace SkinDetail
{
    class ItemBuyOptionRender : ItemRender
    {
        Text txtLabel;
        Transform background;
        Toggle toggle;

        public override void Awake()
        {
            toggle = transform.GetComponent<Toggle>();
            txtLabel = transform.Find("Text").GetComponent<Text>();
            background = transform.Find("Background");
        }

        public bool IsToggleEnabled
        {
            get { return toggle.enabled; }
        }

        protected override void OnSetData(object data)
        {
            m_renderData = data;

            // The toggle, background and label colour are restored at the start of each call,
            // clearing whatever state the item had before.
            toggle.enabled = true;
            ExtendFuncHelper.TrySetActive(background.gameObject, true);
            txtLabel.color = Color.white;

            BuyOption option = data as BuyOption;
            // buyType 1 shows a duration: a timeValue of 0 shows "Permanent", and any other value
            // is formatted by FloatToDayHourMinute.
            if (option.buyType == 1)//체험
            {
                if (option.timeValue == 0)
                {
                    txtLabel.text = "Permanent";
                }
                else
                {
                    var time = ItemDataManager.FloatToDayHourMinute(option.timeValue);
                    txtLabel.text = time.ToString(false);
                }
            }
            else
            {
                // Other types show a quantity, "Unlimited" for 0 and "3 Pcs" for 3; hero cards
                // replace that with a day count such as "3 Days ".
                txtLabel.text = option.timeValue == 0 ? "Unlimited" : option.timeValue + " Pcs";

                if (ItemDataManager.ItemIsHeroCard(option.itemId))
                {
                    txtLabel.text = option.timeValue + " Days ";
                }
            }
        }
    }

    /// <summary>
    /// Plain data for one purchase choice; buyType and timeValue choose the labels, and
    /// ItemBonusRender shows timeValue as a percentage.
    /// </summary>
    class BuyOption
    {
        public int id;
        public int itemId;
        public int price;
        public EnumMoneyType moneyType;
        public bool isSelected;
        public float timeValue;
        public int buyType;
    }

    class ItemBonusRender : ItemRender
    {
        Text txtValue;
        GameObject hadBuyPic;

        public override void Awake()
        {
            txtValue = transform.Find("Background/Text").GetComponent<Text>();
        }

        protected override void OnSetData(object data)
        {
            m_renderData = data;

            BuyOption option = data as BuyOption;

            txtValue.text = "+" + option.timeValue + "%";

            if (option.buyType == 1)//体验
            {
                // The mark is built once, when first needed, from the Survival atlas sprite and
                // then reused; later calls only show or hide it.
                if (hadBuyPic == null)
                {
                    hadBuyPic = new GameObject("hadbuypic");
                    Image img = hadBuyPic.AddComponent<Image>();
                    ExtendFuncHelper.SetSprite(img, ResourceManager.LoadSprite("Survival", "hadbuy"));
                    img.SetNativeSize();
                    hadBuyPic.transform.SetParent(transform);
                    hadBuyPic.transform.localScale = Vector3.one;
                    hadBuyPic.transform.localPosition = new Vector3(-60, 8, 0);
                }
                ExtendFuncHelper.TrySetActive(hadBuyPic, true);
            }
            else
            {
                if (hadBuyPic != null)
                {
                    ExtendFuncHelper.TrySetActive(hadBuyPic, false);
                }
            }
        }
    }
}
/// <summary>
///  装备属性
/// </summary>
public class ItemPropRender : ItemRender
{
    PropRenderInfo info;
    private Text name;
    private Image pgbar;
    private Image value;
    private Image valueAdd;
    private Text txtValue;
    private float txtValue_x;

    public override void Awake()
    {
        Transform transform = base.transform;
        name = transform.Find("txtName").GetComponent<Text>();
        pgbar = transform.Find("pgbar").GetComponent<Image>();
        value = transform.Find("pgbar/value").GetComponent<Image>();
        valueAdd = transform.Find("pgbar/valueAdd").GetComponent<Image>();
        txtValue = transform.Find("txtValue").GetComponent<Text>();
        // The prefab's x is kept so the text can move back after a row with a hidden bar moved it
        // to x 125.
        txtValue_x = txtValue.rectTransform.anchoredPosition.x;
    }

    protected override void OnSetData(object data)
    {
        info = data as PropRenderInfo;
        // A missing info or a zero value hides the whole row.
        if (info == null || info.value == 0)
        {
            ExtendFuncHelper.TrySetActive(base.gameObject, false);
            return;
        }

        ExtendFuncHelper.TrySetActive(pgbar.gameObject, !info.hidePgBar);

        Vector2 t = txtValue.rectTransform.anchoredPosition;
        txtValue.rectTransform.anchoredPosition = !info.hidePgBar ? new Vector2(txtValue_x, t.y) : new Vector2(125, t.y);

        // Fill widths use the bar width minus 4, so a 204-wide bar fills at most 200.
        float totalWidth = pgbar.rectTransform.sizeDelta.x - 4;

        ExtendFuncHelper.TrySetActive(base.gameObject, true);

        name.text = info.name;

        // base_value is the value of a full bar, or 100 when not set: value 50 with no base_value
        // fills half the bar. The second bar adds only valueAdd and is clamped to full.
        float base_value = info.base_value > 0 ? info.base_value : 100;
        value.rectTransform.sizeDelta = new Vector2(Mathf.Clamp(info.value / base_value, 0f, 1f) * totalWidth, value.rectTransform.sizeDelta.y);
        valueAdd.rectTransform.sizeDelta = new Vector2(Mathf.Clamp((info.value + info.valueAdd) / base_value, 0f, 1f) * totalWidth, valueAdd.rectTransform.sizeDelta.y);

        // A base_value above 100 makes the text a percentage: with base_value 1000 the scale is
        // 10, so value 250 prints "25%", and valueAdd 30 plus partAdd 20 prints "+5%" in green.
        float scale = info.base_value > 0 ? info.base_value / 100f : 1;
        float addValue = (info.valueAdd + info.partAdd + info.suitAdd) / scale;

        string txt = "";
        if (info.value > 0)
        {
            txt += (info.value / scale).ToString("0.##") + (scale > 1 ? "%" : "");
        }
        if (addValue != 0)
        {
            // The int cast truncates the bonus, so 4.9 prints "+4".
            txt += "<color='#00FF00'>+" + (int)addValue + (scale > 1 ? "%" : "") + "</color>";
        }
        txtValue.text = txt;
    }
}

public class PropRenderInfo
{
    public string name;
    public string prop_type;
    public int value;
    public float valueAdd;
    public float partAdd;
    public float suitAdd;
    public bool hidePgBar;
    /// <summary>
    /// The value that fills the bar, with 0 or less meaning 100; it also sets the text scale as
    /// base_value / 100.
    /// </summary>
    public int base_value;
    public bool isPercent;
    public string format;
}

public class ItemStarRender : ItemRender
{
    Image txt;

    public override void Awake()
    {
        txt = transform.GetComponent<Image>();
    }

    protected override void OnSetData(object data)
    {
        // data must be a string naming a sprite in the Icon atlas; the image then takes the
        // sprite's native size.
        ExtendFuncHelper.SetSprite(txt, ResourceManager.LoadSprite("Icon", (string)data));
        txt.SetNativeSize();
    }
}
