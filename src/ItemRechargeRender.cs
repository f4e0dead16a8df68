using UnityEngine.UI;

/// <summary>
/// One recharge pack of PanelRecharge (a TDRecharge): icon, name, vouchers, extra vouchers and price.
/// </summary>
public class ItemRechargeRender : ItemRender
{
    private Image m_imgIcon;
    private Text m_txtName;
    private Text m_txtVounch;
    private Text m_txtAdditional;
    private Text m_txtCost;

    public override void Awake()
    {
        // Each child name must exist in the prefab, or GetComponent on the null result throws.
        m_imgIcon = transform.Find("icon").GetComponent<Image>();
        m_txtName = transform.Find("name").GetComponent<Text>();
        m_txtVounch = transform.Find("vounch").GetComponent<Text>();
        m_txtAdditional = transform.Find("additional").GetComponent<Text>();
        m_txtCost = transform.Find("cost").GetComponent<Text>();
    }

    protected override void OnSetData(object data)
    {
        TDRecharge info = data as TDRecharge;
        ExtendFuncHelper.SetSprite(m_imgIcon, ResourceManager.LoadSprite("Member", info.Icon));
        m_txtName.text = info.Name;
        m_txtVounch.text = info.Vounch.ToString();
        // Extra vouchers show only when above zero, for example 50 gives "+50". Zero or less
        // leaves the field blank.
        m_txtAdditional.text = info.AdditionalVounch > 0 ? "+" + info.AdditionalVounch : "";
        // The price gets a "$" prefix with the number's default text, for example 6 gives "$6".
        m_txtCost.text = "$" + info.PlatformCost;
    }
}
