/*
 * Result panel shown after a lottery draw, offering to repeat the same draw. OnShow reads type and
 * lotteryID from params 0 and 1 and picks a ConfigLotteryCost line from them. It fills both buy
 * buttons' cost and labels, shows one of the two buttons depending on the line's Type, and loads
 * the reward grid from param 2. The buy handlers rebuild the same cost line from the stored type
 * and lotteryID. They open a confirm dialog and, on confirm, send a lottery request and hide the
 * panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Text;
using UnityEngine.EventSystems;

public class PanelLotterShowReward : BasePanel
{
    ItemBagCell m_bagCell;
    private DataGrid grid;
    GameObject btnOk = null;
    GameObject btnBuy1 = null;
    Text btnBuy1Cost;
    Text btnBuy1Txt;
    Text btnBuy1Desc1;
    Text btnBuy1Desc2;

    GameObject btnBuy2 = null;
    Text btnBuy2Cost;
    Text btnBuy2Txt;
    Text btnBuy2Desc1;
    Text btnBuy2Desc2;

    int type;
    int lotteryID;
    public PanelLotterShowReward()
    {
        SetPanelPrefabPath("UI/Lottery/PanelLotterShowReward");

        AddPreLoadRes("UI/Lottery/PanelLotterShowReward", EResType.UI);
        AddPreLoadRes("Atlas/Lottery", EResType.Atlas);
        AddPreLoadRes("Atlas/Mission", EResType.Atlas);
        AddPreLoadRes("Atlas/Rune", EResType.Atlas);
        AddPreLoadRes("Common2", EResType.Atlas);
    }

    public override void Init()
    {
        btnOk = m_tran.Find("btnOk").gameObject;
        btnBuy1 = m_tran.Find("btnBuy1").gameObject;
        btnBuy1Cost = m_tran.Find("btnBuy1/TxtCost").GetComponent<Text>();
        btnBuy1Txt = m_tran.Find("btnBuy1/Text").GetComponent<Text>();
        btnBuy1Desc1 = m_tran.Find("btnBuy1/Text1").GetComponent<Text>();
        btnBuy1Desc2 = m_tran.Find("btnBuy1/Text2").GetComponent<Text>();

        btnBuy2 = m_tran.Find("btnBuy2").gameObject;
        btnBuy2Cost = m_tran.Find("btnBuy2/TxtCost").GetComponent<Text>();
        btnBuy2Txt = m_tran.Find("btnBuy2/Text").GetComponent<Text>();
        btnBuy2Desc1 = m_tran.Find("btnBuy2/Text1").GetComponent<Text>();
        btnBuy2Desc2 = m_tran.Find("btnBuy2/Text2").GetComponent<Text>();


        // Both the single cell and the grid's cell renderer are ItemBagCell components added at
        // runtime; the grid clones the additional/items/ItemBagCell template.
        m_bagCell = m_tran.Find("ItemBagCell").gameObject.AddComponent<ItemBagCell>();

        grid = m_tran.Find("additional/items").gameObject.AddComponent<DataGrid>();
        grid.SetItemRender(m_tran.Find("additional/items/ItemBagCell"), typeof(ItemBagCell));

        // Keeps the grid from selecting its first entry when data is assigned.
        grid.autoSelectFirst = false;
    }

    public override void InitEvent()
    {
        // Both btnOk and the close button only hide the panel and send nothing.
        UGUIClickHandler.Get(btnOk).onPointerUp += (a,b) =>
        {
            HidePanel();
        };
        UGUIClickHandler.Get(m_tran.Find("close").gameObject).onPointerUp += (a, b) =>
        {
            HidePanel();
        };

        UGUIClickHandler.Get(btnBuy1).onPointerUp += (a, b) =>
        {
            var cfg = ConfigManager.GetConfig<ConfigLotteryCost>().GetLine(type == 1 ? (lotteryID == 1 ? 1 : 2) : (lotteryID == 1 ? 3 : 4));

            EnumMoneyType moneytype = cfg.MoneyType;
            PanelConfirm.Open(cfg.Cost, () =>
            {
                // time is 1 when lotteryID is 1 and 5 for any other value, matching the line
                // chosen above.
                NetLayer.Send(new tos_player_new_lottery() { lottery_type=type, time= lotteryID == 1 ? 1 : 5 });
                HidePanel();
            },moneytype);
        };
        UGUIClickHandler.Get(btnBuy2).onPointerUp += (a, b) =>
        {
            // Same line and request as btnBuy1; OnShow keeps only one of the two buttons visible,
            // chosen by cfg.Type.
            var cfg = ConfigManager.GetConfig<ConfigLotteryCost>().GetLine(type == 1 ? (lotteryID == 1 ? 1 : 2) : (lotteryID == 1 ? 3 : 4));

            PanelConfirm.Open(cfg.Cost, () =>
            {
                NetLayer.Send(new tos_player_new_lottery() { lottery_type = type, time = lotteryID == 1 ? 1 : 5 });
                HidePanel();
            }, cfg.MoneyType);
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
        // When params are supplied they replace type and lotteryID; otherwise the values from the
        // previous show stay in use.
        if (HasParams(1))
        {
            type = (int)m_params[0];
            lotteryID = (int)m_params[1];
        }
        // Uses the same type and lotteryID mapping as the buy handlers, so the shown cost matches
        // what the confirm dialog charges.
        var cfg = ConfigManager.GetConfig<ConfigLotteryCost>().GetLine(type == 1 ? (lotteryID==1?1:2) : (lotteryID == 1 ? 3 : 4));

        btnBuy1Cost.text = cfg.Cost.ToString();
        btnBuy2Cost.text = cfg.Cost.ToString();

        // Labels depend only on lotteryID: 1 gives the single-draw wording, any other value the
        // five-draw wording.
        btnBuy1Txt.text = lotteryID == 1 ? "Buy again" : "Buy 5 more";
        btnBuy2Txt.text = lotteryID == 1 ? "Buy again" : "Buy 5 more";

        btnBuy1Desc1.text = lotteryID == 1 ? "Buy Hero Broadcast(1 Day)" : "Buy Hero Broadcast(5 Days)";
        btnBuy1Desc2.text = lotteryID == 1 ? "Free Lottery once" : "Draw for free 5 times";
        btnBuy2Desc1.text = lotteryID == 1 ? "Buy Hero Broadcast(1 Day)" : "Buy Hero Broadcast(5 Days)";
        btnBuy2Desc2.text = lotteryID == 1 ? "Free Lottery once" : "Draw for free 5 times";

        if (cfg != null)
        {
            m_bagCell.SetItemVo(cfg.Items[0].ID);
            // cfg.Type 1 shows btnBuy1 and hides btnBuy2; any other value does the opposite.
            ExtendFuncHelper.TrySetActive(btnBuy1, cfg.Type == 1);
            ExtendFuncHelper.TrySetActive(btnBuy2, cfg.Type != 1);
        }

        // m_params[2] must be an object array; each entry becomes one ItemBagCell in the grid.
        grid.Data = (object[])m_params[2];
        


    }

    public override void Update()
    {
    }

}
