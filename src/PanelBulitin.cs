using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Edits the corps announcement (leader and vice leader): the text typed in is sent as
/// tos_corps_update_notice, and the answer puts it on the corps home page.
/// </summary>
public class PanelBulitin : BasePanel
{
    InputField m_inputNotice;

    public PanelBulitin()
    {
        SetPanelPrefabPath("UI/Corps/PanelBulitin");
        AddPreLoadRes("UI/Corps/PanelBulitin", EResType.UI);
    }

    public override void Init()
    {
        m_inputNotice = m_tran.Find("notice_txt").GetComponent<InputField>();
        m_inputNotice.gameObject.AddComponent<InputFieldFix>();
    }

    public override void InitEvent()
    {
        m_tran.Find("close_btn").AddClick(delegate(GameObject target, PointerEventData arg)
        {
            HidePanel();
        });
        m_tran.Find("confirm_btn").AddClick(OnConfirmBtnClick);
    }

    void OnConfirmBtnClick(GameObject target, PointerEventData eventData)
    {
        // The text is trimmed first, so empty or all-space text is sent as an empty notice.
        string notice = m_inputNotice.text != null ? m_inputNotice.text.Trim() : "";
        NetClient.Send(new tos_corps_update_notice { notice = notice });
    }

    void Toc_corps_update_notice(toc_corps_update_notice data)
    {
        // The notice is stored from the answer, so the corps page shows what the server returned.
        CorpsDataManager.m_corpsData.notice = data.notice;
        PanelCorps panel = UIManager.GetPanel<PanelCorps>();
        if (panel != null)
        {
            // The corps page is updated only if it exists; the stored notice is set either way.
            panel.UpdateNotice(data.notice);
        }
        TipsManager.Instance.ShowTips("Announcement modified");
        HidePanel();
    }

    public override void OnShow()
    {
        // Each show starts from the stored notice, dropping any edits that were not sent.
        m_inputNotice.text = CorpsDataManager.m_corpsData.notice;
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
