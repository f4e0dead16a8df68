using UnityEngine.UI;

/// <summary>
/// The small chat bubble: the last message shown on the chat layer. Params: [0] ChatMsgTips.
/// The close button hides it.
/// </summary>
public class PanelChatSmall : BasePanel
{
    private Text m_txtName;
    private Text m_txtMsg;

    public PanelChatSmall()
    {
        SetPanelPrefabPath("UI/Chat/PanelChatSmall");
        AddPreLoadRes("UI/Chat/PanelChatSmall", EResType.UI);
    }

    public override void Init()
    {
        m_txtName = m_tran.Find("frame/name").GetComponent<Text>();
        m_txtMsg = m_tran.Find("frame/msg").GetComponent<Text>();
    }

    public override void InitEvent()
    {
        m_tran.Find("frame/btnClose").SetOnClickListener((target, eventData) => HidePanel());
    }

    public override void OnShow()
    {
        ChatMsgTips tips = HasParams(1) ? m_params[0] as ChatMsgTips : null;
        m_txtName.text = tips != null ? tips.m_strName : "";
        m_txtMsg.text = tips != null ? tips.m_strChatMsg : "";
    }

    /// <summary>
    /// Turns the bubble to the private chat with the player of the record: his name, no message yet.
    /// </summary>
    public void SwitchPersonChat(졶.젘 rcd)
    {
        m_txtName.text = rcd.m_strName;
        m_txtMsg.text = "";
    }

    public override void OnHide()
    {
    }

    public override void OnBack()
    {
        HidePanel();
    }

    public override void OnDestroy()
    {
    }

    public override void Update()
    {
    }
}
