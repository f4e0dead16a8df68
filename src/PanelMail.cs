using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Mail box opened from the main screen's mail button: asks for the mail list on every show and
/// lists what the server sends (toc_player_mail_list, then each toc_player_new_mail on top).
/// </summary>
public class PanelMail : BasePanel
{
    private DataGrid m_dataGrid;
    private Text m_txtEmpty;
    private List<mail> m_mails = new List<mail>();

    public PanelMail()
    {
        SetPanelPrefabPath("UI/Mail/PanelMail");
        AddPreLoadRes("UI/Mail/PanelMail", EResType.UI);
    }

    public override void Init()
    {
        m_dataGrid = m_tran.Find("ScrollDataGrid/content").gameObject.AddComponent<DataGrid>();
        m_dataGrid.SetItemRender(m_tran.Find("ScrollDataGrid/content/item").gameObject, typeof(ItemMail));
        m_txtEmpty = m_tran.Find("txtEmpty").GetComponent<Text>();
    }

    public override void InitEvent()
    {
        UGUIClickHandler.Get(m_tran.Find("btnClose")).onPointerClick += (GameObject target, PointerEventData eventData) =>
        {
            HidePanel();
        };
    }

    public override void OnShow()
    {
        MailManager.RequestMailData();
        // Mails already held show until toc_player_mail_list replaces them.
        UpdateView();
    }

    private void UpdateView()
    {
        m_dataGrid.Data = m_mails.ToArray();
        // The empty note is cleared whenever there is at least one mail.
        m_txtEmpty.text = m_mails.Count == 0 ? "No mail" : "";
    }

    void Toc_player_mail_list(toc_player_mail_list data)
    {
        // The list is copied, so inserts here never change the message's own list.
        m_mails = new List<mail>(data.list);
        UpdateView();
    }

    void Toc_player_new_mail(toc_player_new_mail data)
    {
        // A new mail goes to the top, above those already listed.
        m_mails.Insert(0, data.mail);
        UpdateView();
    }

    public override void OnHide()
    {
    }

    public override void OnBack()
    {
        // Back simply closes the panel.
        HidePanel();
    }

    public override void OnDestroy()
    {
    }

    public override void Update()
    {
    }
}
