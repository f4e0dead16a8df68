/*
 * Shows how many draws the player has made toward a locked exchange reward and offers one more
 * draw of the same type. OnShow reads type, points and the exchange entry from the panel
 * parameters. It fills the texts and the reward icon and count, and shows only the buy button
 * matching the entry's type. Either buy button sends one draw request and closes the panel, while
 * OK and close only close it.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelLotteryAdditional : BasePanel
{

	private Text m_txtBuyNum;
    private Text m_txtNeedBuyNum;
    private Text m_txtCost1;
    private Text m_txtCost2;
    private ItemBagCell m_bagCell;
    private GameObject btnOk;
    private GameObject btnBuy1;
    private GameObject btnBuy2;


    /// <summary>
    /// Set from the parameters in OnShow; when no parameters are given, the values from the
    /// previous showing are kept.
    /// </summary>
    private int type;
    private int buypoints;
    private TDLotteryExchange lEx = null;
	public PanelLotteryAdditional()
	{
		SetPanelPrefabPath("UI/Lottery/PanelLotteryAdditional");

        AddPreLoadRes("UI/Lottery/PanelLotteryAdditional", EResType.UI);
        AddPreLoadRes("Atlas/Lottery", EResType.Atlas);
        AddPreLoadRes("Atlas/Mission", EResType.Atlas);
        AddPreLoadRes("Common2", EResType.Atlas);

	}

	public override void Init()
    {
        m_txtBuyNum = m_tran.Find("buyNumTxt").GetComponent<Text>();
        m_txtNeedBuyNum = m_tran.Find("buyLeftNumTxt").GetComponent<Text>();
        m_bagCell = m_tran.Find("ItemBagCell").gameObject.AddComponent<ItemBagCell>();
        btnOk = m_tran.Find("btnOk").gameObject;
        btnBuy1 = m_tran.Find("btnBuy1").gameObject;
        btnBuy2 = m_tran.Find("btnBuy2").gameObject;
        m_txtCost1 = m_tran.transform.Find("btnBuy1/TxtCost").GetComponent<Text>();
        m_txtCost2 = m_tran.transform.Find("btnBuy2/TxtCost").GetComponent<Text>();
    }

    public override void InitEvent()
    {
        UGUIClickHandler.Get(btnOk).onPointerClick += delegate (GameObject param0, UnityEngine.EventSystems.PointerEventData param1)
        {
            HidePanel();
        };
        UGUIClickHandler.Get(m_tran.Find("close").gameObject).onPointerClick += delegate (GameObject param0, UnityEngine.EventSystems.PointerEventData param1)
        {
            HidePanel();
        };
        // Sends one draw of the stored type directly, without a confirm dialog, then hides the
        // panel.
        UGUIClickHandler.Get(btnBuy1).onPointerClick += delegate (GameObject param0, UnityEngine.EventSystems.PointerEventData param1)
        {
            NetLayer.Send(new tos_player_new_lottery()
            {
                lottery_type = type,
                time = 1
            });
            HidePanel();
        };
        // Same request as btnBuy1; only which button is visible depends on type.
        UGUIClickHandler.Get(btnBuy2).onPointerClick += delegate (GameObject param0, UnityEngine.EventSystems.PointerEventData param1)
        {
            NetLayer.Send(new tos_player_new_lottery()
            {
                lottery_type = type,
                time = 1
            });
            HidePanel();
        };
    }

	public override void OnBack()
	{

	}

	public override void OnDestroy()
	{

	}

    public override void OnHide()
    {
    }

    public override void OnShow()
    {

        if (HasParams(1))
        {
            type = (int)m_params[0];
            buypoints = (int)m_params[1];
            lEx = (TDLotteryExchange)m_params[2];
        }

        ConfigLotteryCostLine config = ConfigManager.GetConfig<ConfigLotteryCost>().
            GetLine(type == 1 ? 1 : 3);
        m_txtCost1.text = config.Cost.ToString();
        m_txtCost2.text = config.Cost.ToString();
        if (lEx != null)
        {
            m_txtBuyNum.text = string.Format("You already bought <color=#FFC300>{0}</color>", buypoints);
            // Remaining draws are threshold minus points, so a threshold of 10 with 7 bought shows
            // 3.
            m_txtNeedBuyNum.text = string.Format("Buy <color=#FFC300>{0}</color> more to get this reward", lEx.ExchangePoints - buypoints);
            // Only the first item of the reward's item list is shown.
            m_bagCell.SetItemVo(ConfigManager.GetConfig<ConfigReward>().GetLine(lEx.RewardID).ItemList[0].ID);
            m_bagCell.SetNum(ConfigManager.GetConfig<ConfigReward>().GetLine(lEx.RewardID).ItemList[0].cnt);
            // Type-1 entries show btnBuy1, all others btnBuy2.
            ExtendFuncHelper.TrySetActive(btnBuy1, lEx.LotteryType == 1);
            ExtendFuncHelper.TrySetActive(btnBuy2, lEx.LotteryType != 1);
        }
    }

    /// <summary>
    /// Returns the first entry in config order with this type and a threshold above buyPoints, or
    /// null if none; it is the nearest threshold only when the config lists them in ascending
    /// order.
    /// </summary>
    private TDLotteryExchange GetNextLotteryExchange(int type, int buyPoints)
    {
        TDLotteryExchange[] exchangeCfgArr = ConfigManager.GetConfig<ConfigLotteryExchange>().m_dataArr;

        foreach (TDLotteryExchange cfg in exchangeCfgArr)
        {
            if (cfg.LotteryType == type && cfg.ExchangePoints > buyPoints)
            {
                return cfg;
            }
        }
        return null;
    }



    public override void Update()
	{

	}
}
