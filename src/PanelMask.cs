using UnityEngine.UI;

/// <summary>
/// Blocks the screen while something is waited for, with a message. Params: [0] message.
/// UIManager.ShowMask / HideMask open and close it.
/// </summary>
public class PanelMask : BasePanel
{
    private Text m_txtMessage;

    public PanelMask()
    {
        SetPanelPrefabPath("UI/Common/PanelMask");
        AddPreLoadRes("UI/Common/PanelMask", EResType.UI);
    }

    public override void Init()
    {
        m_txtMessage = m_tran.Find("Text").GetComponent<Text>();
    }

    public override void InitEvent()
    {
    }

    public override void OnShow()
    {
        m_txtMessage.text = HasParams(1) && m_params[0] != null ? m_params[0].ToString() : "";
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
