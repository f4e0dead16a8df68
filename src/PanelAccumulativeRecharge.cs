/*
 * Builds the cumulative-recharge event panel from a toc_player_recharge_welfare_list message
 * passed as the first show parameter. UpdateView walks ConfigAccumulativeRecharge in a cycle to
 * find which run of days the current event falls in, and shows that date range. It then turns
 * every config row of the message's stage and event into an AccumulativeRechargeGift. Its state
 * comes from the message's available and received id lists. The rows go to a DataGrid that draws
 * each one with ItemAccumulativeRecharge.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// View model for one reward row. It is filled by UpdateView and read by
/// ItemAccumulativeRecharge.OnSetData.
/// </summary>
public class AccumulativeRechargeGift {
    public int ID;
    public int WelfareId;
    public string EventDisp;
    public ACCUMULATIVE_RECHARGE_STATE State;
    public int Recharge;        //充值数量
    public int CurRecharge;     //当前充值数量
    public string Name;
    public int RechargeSum;     //充值总额度
    public string Txt;          //描述
}

public class PanelAccumulativeRecharge : BasePanel {
    List<AccumulativeRechargeGift> m_lstGift;
    DataGrid m_giftDataGrid;
    /// <summary>
    /// Stage value that marks the new-player schedule. UpdateView compares it against both the
    /// message stage and each config row's Stage.
    /// </summary>
    public static int STAGE_NEW = 1;
    Text m_eventTime;

    public PanelAccumulativeRecharge() {
        SetPanelPrefabPath("UI/Event/PanelAccumulativeRecharge");
        AddPreLoadRes("UI/Event/PanelAccumulativeRecharge", EResType.UI);
        AddPreLoadRes("UI/Event/ItemAccumulativeRecharge", EResType.UI);
        AddPreLoadRes("Atlas/Icon", EResType.Atlas);
        AddPreLoadRes("Atlas/Event", EResType.Atlas);
    }

    public override void Init() {
        m_lstGift = new List<AccumulativeRechargeGift>();
        
        m_giftDataGrid = m_tran.Find("ScrollDataGrid/content").gameObject.AddComponent<DataGrid>();
        m_giftDataGrid.SetItemRender(ResourceManager.LoadUIRef("UI/Event/ItemAccumulativeRecharge"), typeof(ItemAccumulativeRecharge));
        m_eventTime = m_tran.Find("time_txt").GetComponent<Text>();
    }

    public override void Update() 
    {

    }

    public override void InitEvent()
    {
    }

    public override void OnShow()
    {                 
        // Without a first parameter nothing is drawn. The parameter must be the welfare list
        // message, because the "as" cast gives null for any other type.
        if (!HasParams(1)) return;
      

        toc_player_recharge_welfare_list proto = m_params[0] as toc_player_recharge_welfare_list;
        UpdateView(proto);                  
    }

    public override void OnHide()  
    {
    }

    public override void OnBack()
    {
    }

    public override void OnDestroy()
    {
    }

    void UpdateView(toc_player_recharge_welfare_list proto) {        
        List<int> welfareList = new List<int>();
        welfareList.AddRange(proto.welfares);

        List<int> receivedList = new List<int>();
        receivedList.AddRange(proto.received_welfares);

        m_lstGift.Clear();
        ConfigAccumulativeRecharge config = ConfigManager.GetConfig<ConfigAccumulativeRecharge>();
        int lastDays = 0;
        int sumDays = 0;
        bool bIsExit = true;
        int beginIndex = 0;
        int eventId = 0;
        // The loop adds up event durations in config order until the total reaches elapse_days,
        // and wraps to the start of the array when it runs past the end. Rows of the other
        // schedule are skipped. A row whose EventId matches the event just counted is also
        // skipped, so each run of rows for one event adds its Days only once.
        while (bIsExit) {
            int index = beginIndex++ % config.m_dataArr.Length;
            // eventId is reset at the start of each pass over the array, so an event at the start
            // of the array is counted again on the next pass.
            if (index == 0) eventId = 0;
            if (proto.stage == STAGE_NEW) {
                if (config.m_dataArr[index].Stage != STAGE_NEW) continue;
                else if (config.m_dataArr[index].EventId == eventId) continue;
            }
            else {
                if (config.m_dataArr[index].Stage == STAGE_NEW) continue;
                else if (config.m_dataArr[index].EventId == eventId) continue;
            }
            lastDays += config.m_dataArr[index].Days;
            sumDays += config.m_dataArr[index].Days;
            eventId = config.m_dataArr[index].EventId;
            // lastDays ends as the total before the current event. With Days 7, 7, 7 and
            // elapse_days 10, the first event gives sumDays 7, and the second gives sumDays 14,
            // which stops the loop with lastDays 14 - 7 = 7.
            if (sumDays >= proto.elapse_days) {
                bIsExit = false;
                lastDays -= config.m_dataArr[index].Days;
            }
        }
        System.DateTime startDateTime = TimeUtil.GetTime(proto.utc_time);
        // Truncating to midnight makes the day offsets count from the start of that day. In the
        // example above, the event runs from offset 7 to offset 13 (sumDays - 1), and the end is
        // shown as 24:00 of that day.
        System.DateTime startDate = new DateTime(startDateTime.Year, startDateTime.Month, startDateTime.Day);
        System.DateTime startTime = startDate.AddDays(lastDays);
        System.DateTime endTime = startDate.AddDays(sumDays - 1);
        m_eventTime.text = string.Format("Event Duration: From {0}00:00 to {1}24:00", startTime.ToString("M d"), endTime.ToString("M d"));
        for (int i = 0; i < config.m_dataArr.Length; i++) {
            // Only rows matching both the message's stage and its event_id become reward rows, and
            // they keep config order.
            if (config.m_dataArr[i].Stage == proto.stage && config.m_dataArr[i].EventId == proto.event_id) {
                AccumulativeRechargeGift gift = new AccumulativeRechargeGift();
                gift.ID = config.m_dataArr[i].ID;
                gift.WelfareId = config.m_dataArr[i].WelfareId;
                gift.EventDisp = config.m_dataArr[i].EventDisp;
                gift.State = ACCUMULATIVE_RECHARGE_STATE.ACC_NOT_ENOUGH;
                gift.Recharge = config.m_dataArr[i].Recharge;
                gift.CurRecharge = 0;
                gift.Name = config.m_dataArr[i].Name;
                gift.RechargeSum = proto.recharge_money;
                gift.Txt = config.m_dataArr[i].Txt;
                // The state starts as not enough, becomes claimable if the id is in welfares, and
                // becomes claimed if the id is in received_welfares, so the received list wins
                // when an id is in both.
                if (welfareList.IndexOf(config.m_dataArr[i].ID) > -1) {
                    gift.State = ACCUMULATIVE_RECHARGE_STATE.ACC_HAS_GIFT;
                }
                if (receivedList.IndexOf(config.m_dataArr[i].ID) > -1) {
                    gift.State = ACCUMULATIVE_RECHARGE_STATE.ACC_GETTED_GIFT;
                }
                m_lstGift.Add(gift);
            }
        }
        m_giftDataGrid.Data = m_lstGift.ToArray();
    }
}
