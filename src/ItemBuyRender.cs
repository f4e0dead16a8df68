using UnityEngine.UI;

/// <summary>
/// One mode of PanelRecharge's confirm view (a RechargeRenderData): the count bought and the free
/// vouchers.
/// </summary>
public class ItemBuyRender : ItemRender
{
    private Text m_txtNum;
    private Text m_txtFree;

    public override void Awake()
    {
        m_txtNum = transform.Find("num").GetComponent<Text>();
        m_txtFree = transform.Find("free").GetComponent<Text>();
    }

    protected override void OnSetData(object data)
    {
        RechargeRenderData info = data as RechargeRenderData;
        m_txtNum.text = "x" + info.num;
        m_txtFree.text = info.free > 0 ? "+" + info.free : "";
    }
}
