using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Member view of PanelRechargeMember: shows whether the membership is active and for how long,
/// and buys the recharge pack of this membership (TDRecharge.Associator 1) through the store.
/// </summary>
public class PanelMember : BasePanel
{
    private Text m_txtState;
    private Text m_txtRemain;

    public PanelMember()
    {
        // PrefabPath is virtual and read here in the base constructor, so an override runs before
        // the subclass constructor body and must not rely on fields that body sets.
        SetPanelPrefabPath(PrefabPath);
        AddPreLoadRes(PrefabPath, EResType.UI);
        AddPreLoadRes("Atlas/Member", EResType.Atlas);
    }

    protected virtual string PrefabPath { get { return "UI/Member/PanelMember"; } }

    /// <summary>TDRecharge.Associator of the pack this view sells.</summary>
    protected virtual int MemberType { get { return 1; } }

    protected virtual bool IsActive() { return MemberManager.IsMember(); }

    protected virtual TimeSpan RemainTime() { return MemberManager.GetMemberRemainTime(); }

    public override void Init()
    {
        m_txtState = m_tran.Find("txtState").GetComponent<Text>();
        m_txtRemain = m_tran.Find("txtRemain").GetComponent<Text>();
    }

    public override void InitEvent()
    {
        UGUIClickHandler.Get(m_tran.Find("btnBuy")).onPointerClick += OnBuyClick;
    }

    private void OnBuyClick(GameObject target, PointerEventData eventData)
    {
        // Buys the first sold pack whose Associator equals MemberType; if no pack matches, the
        // click does nothing.
        foreach (TDRecharge pack in ConfigManager.GetConfig<ConfigRecharge>().m_dataArr)
        {
            if (pack.Sell && pack.Associator == MemberType)
            {
                SdkManager.Pay(pack.ID);
                return;
            }
        }
    }

    public override void OnShow()
    {
        bool active = IsActive();
        m_txtState.text = active ? "Activated" : "Not activated";
        // Days are rounded up, so 2.1 days left shows "3 days left" and any time under a day shows
        // 1.
        m_txtRemain.text = active ? string.Format("{0} days left", Math.Ceiling(RemainTime().TotalDays)) : "";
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

    public override void Update()
    {
    }
}
