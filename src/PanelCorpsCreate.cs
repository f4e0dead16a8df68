using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Creates a corps from the name typed in; the server answers with toc_corps_create_corps.
/// </summary>
public class PanelCorpsCreate : BasePanel
{
    InputField m_txtName;

    public PanelCorpsCreate()
    {
        SetPanelPrefabPath("UI/Corps/PanelCorpsCreate");
        AddPreLoadRes("UI/Corps/PanelCorpsCreate", EResType.UI);
    }

    public override void Init()
    {
        m_txtName = m_tran.Find("name_txt").GetComponent<InputField>();
    }

    public override void InitEvent()
    {
        m_tran.Find("close_btn").AddClick((target, eventData) => HidePanel());
        m_tran.Find("confirm_btn").AddClick(OnConfirmBtnClick);
    }

    void OnConfirmBtnClick(GameObject target, PointerEventData eventData)
    {
        // Trimming first means a name of only spaces counts as empty and is not sent.
        string name = m_txtName.text != null ? m_txtName.text.Trim() : null;
        if (string.IsNullOrEmpty(name))
        {
            TipsManager.Instance.ShowTips("Name can't be empty");
            return;
        }
        NetClient.Send(new tos_corps_create_corps { corps_name = name });
        // The panel closes as soon as the request is sent, without waiting for
        // toc_corps_create_corps.
        HidePanel();
    }

    public override void OnShow()
    {
        // Cleared on every show, so the previous name never carries over.
        m_txtName.text = "";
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
