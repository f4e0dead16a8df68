using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The corps' join applications (params: the list of p_corps_apply_toc), for officers: the selected
/// applicant is approved (tos_corps_agree_apply) or refused (tos_corps_refuse_apply), and the answer
/// takes them off the list.
/// </summary>
public class PanelCorpsApply : BasePanel
{
    DataGrid m_applyDataGrid;
    List<p_corps_apply_toc> m_applyList;

    public PanelCorpsApply()
    {
        SetPanelPrefabPath("UI/Corps/PanelCorpsApply");
        AddPreLoadRes("UI/Corps/PanelCorpsApply", EResType.UI);
        AddPreLoadRes("UI/Corps/ItemCorpsApply", EResType.UI);
    }

    public override void Init()
    {
        m_applyDataGrid = m_tran.Find("ScrollDataGrid/content").gameObject.AddComponent<DataGrid>();
        m_applyDataGrid.SetItemRender(ResourceManager.LoadUIRef("UI/Corps/ItemCorpsApply"), typeof(ItemApplyInfo));
    }

    public override void InitEvent()
    {
        m_tran.Find("close_btn").AddClick(delegate(GameObject target, PointerEventData arg)
        {
            HidePanel();
        });
        m_tran.Find("agree_btn").AddClick(OnAgreeBtnClick);
        m_tran.Find("refuse_btn").AddClick(OnRefuseBtnClick);
    }

    void OnAgreeBtnClick(GameObject target, PointerEventData eventData)
    {
        // Approve and refuse act only on the grid's selected row, and nothing is sent without one.
        p_corps_apply_toc apply = m_applyDataGrid.SelectedData<p_corps_apply_toc>();
        if (apply == null)
        {
            TipsManager.Instance.ShowTips("Please select an application");
            return;
        }
        NetClient.Send(new tos_corps_agree_apply { apply_id = apply.id });
    }

    void OnRefuseBtnClick(GameObject target, PointerEventData eventData)
    {
        p_corps_apply_toc apply = m_applyDataGrid.SelectedData<p_corps_apply_toc>();
        if (apply == null)
        {
            TipsManager.Instance.ShowTips("Please select an application");
            return;
        }
        NetClient.Send(new tos_corps_refuse_apply { apply_id = apply.id });
    }

    void Toc_corps_agree_apply(toc_corps_agree_apply data)
    {
        // The application is dropped from CorpsDataManager by id. The grid is then redrawn from
        // m_applyList, the list given when shown.
        CorpsDataManager.RemoveInApply(data.apply_id);
        UpdateView();
    }

    void Toc_corps_refuse_apply(toc_corps_refuse_apply data)
    {
        CorpsDataManager.RemoveInApply(data.apply_id);
        UpdateView();
    }

    void UpdateView()
    {
        // With no list, the grid is emptied instead of keeping the old rows.
        m_applyDataGrid.Data = m_applyList != null ? m_applyList.ToArray() : new object[0];
    }

    public override void OnShow()
    {
        // A first param that is not a List<p_corps_apply_toc> becomes null through as, which gives
        // an empty view.
        m_applyList = HasParams() ? m_params[0] as List<p_corps_apply_toc> : null;
        UpdateView();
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
