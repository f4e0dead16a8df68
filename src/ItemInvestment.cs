using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// One foundation entry of PanelInvestment: target level, reward and state (-1 out of level range,
/// 0 buyable, 1 bought below the target level, 2 claimable, 3 claimed); a buyable one opens the
/// mall purchase of its item.
/// </summary>
public class ItemInvestment : ItemRender
{
    private Text m_txtLevel;
    private Text m_txtReward;
    private Text m_txtState;
    private WelfareDataManger.InvestmentData m_data;

    public override void Awake()
    {
        m_txtLevel = transform.Find("level").GetComponent<Text>();
        m_txtReward = transform.Find("reward").GetComponent<Text>();
        m_txtState = transform.Find("btn/Text").GetComponent<Text>();
        UGUIClickHandler.Get(transform.Find("btn")).onPointerClick += (GameObject target, PointerEventData eventData) =>
        {
            ConfigMallLine mall = m_data == null || m_data.state != 0 ? null : ItemDataManager.GetMallItem(m_data.data.ItemId);
            if (mall != null)
            {
                UIManager.PopPanel<PanelBuyItem>(new object[] { mall });
            }
        };
    }

    protected override void OnSetData(object data)
    {
        m_data = data as WelfareDataManger.InvestmentData;
        m_txtLevel.text = "Lv." + m_data.data.TargetLevel;
        m_txtReward.text = m_data.data.Reward;
        switch (m_data.state)
        {
            case 0: m_txtState.text = "Buy"; break;
            case 1: m_txtState.text = "Bought"; break;
            case 2: m_txtState.text = "Claimable"; break;
            case 3: m_txtState.text = "Claimed"; break;
            default: m_txtState.text = "Unavailable"; break;
        }
    }
}
