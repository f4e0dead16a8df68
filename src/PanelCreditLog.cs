/*
 * Lists the local player's credit change history. OnShow sends a request with no player id, and
 * the response handler reverses the entries into the grid. Each ItemCredit row shows the time, the
 * change amount, the credit value and a reason text looked up from ConfigCredit by the entry's
 * config id.
 */
using System.Collections.Generic;
using System.Linq;
using System;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PanelCreditLog : BasePanel
{
    public PanelCreditLog()
    {
        SetPanelPrefabPath("UI/PlayerInfo/PanelCreditLog");
        AddPreLoadRes("UI/PlayerInfo/PanelCreditLog", EResType.UI);
    }

    public override void Init()
    {
        closeBtn = m_tran.Find("closeBtn").GetComponent<Image>();
        grid = m_tran.Find("ScrollDataGrid/content").gameObject.AddComponent<DataGrid>();
        grid.SetItemRender(m_tran.Find("ScrollDataGrid/content/render"), typeof(ItemCredit));
    }

    public override void InitEvent()
    {
        UGUIClickHandler.Get(closeBtn).onClick = closeBtnClick;
    }

    void closeBtnClick(GameObject target, PointerEventData eventData)
    {
        HidePanel();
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
    DataGrid grid;
    Image closeBtn;

    public override void OnShow()
    {
        NetClient.Send(new tos_player_credit_history() { });
    }

    void Toc_player_credit_history(toc_player_credit_history toc)
    {
        List<p_credit_info> infos = new List<p_credit_info>(toc.infos);
        // Reversed so that the last entry in the response appears first.
        infos.Reverse();
        grid.Data = infos.ToArray();
    }
    public override void Update()
    {
    }

    public class ItemCredit : ItemRender
    {
        Text label_3;
        Text label_2;
        Text label_4;
        Text label_1;
        public override void Awake()
        {
            label_3 = m_tran.Find("label_3").GetComponent<Text>();
            label_2 = m_tran.Find("label_2").GetComponent<Text>();
            label_4 = m_tran.Find("label_4").GetComponent<Text>();
            label_1 = m_tran.Find("label_1").GetComponent<Text>();


        }
        protected override void OnSetData(object data)
        {
            p_credit_info info = data as p_credit_info;

            System.DateTime time = TimeUtil.GetTime(info.time);
            // Month and day are unpadded while hour and minute are zero-padded, so the output
            // looks like "3-7 09:05".
            label_1.text = string.Format("{0}-{1} {2}:{3}", time.Month, time.Day, time.Hour.ToString("00"), time.Minute.ToString("00"));

            label_2.text = info.add_credit.ToString();
            label_3.text = info.credit.ToString();
            // The reason text comes from the config line matching cfg_id, not from the message
            // itself.
            label_4.text = ConfigManager.GetConfig<ConfigCredit>().GetLine(info.cfg_id).Desc;
        }
    }
}
