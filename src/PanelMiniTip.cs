using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Small floating tip with a name and a description. Params: [0] MiniTipsData, [1] world position
/// (Vector2 or Vector3). A message shown through ShowMessage hides itself after a few seconds.
/// </summary>
public class PanelMiniTip : BasePanel
{
    private Text m_txtName;
    private Text m_txtDesc;
    private float m_hideTime;
    private float m_messageTime;

    /// <summary>
    /// The one mini tip UIManager shows.
    /// </summary>
    public static PanelMiniTip instance
    {
        get { return UIManager.CreatePanel<PanelMiniTip>(); }
    }

    public PanelMiniTip()
    {
        m_isCreateRayCaster = false;
        SetPanelPrefabPath("UI/Common/PanelMiniTip");
        AddPreLoadRes("UI/Common/PanelMiniTip", EResType.UI);
    }

    public override void Init()
    {
        m_txtName = m_tran.Find("bg/name").GetComponent<Text>();
        m_txtDesc = m_tran.Find("bg/desc").GetComponent<Text>();
    }

    public override void InitEvent()
    {
    }

    /// <summary>
    /// Shows a short message for duration seconds.
    /// </summary>
    public void ShowMessage(string message, float duration = 3f)
    {
        m_messageTime = duration;
        UIManager.ShowMiniTipPanel(new MiniTipsData() { name = "", dec = message });
    }

    public override void OnShow()
    {
        m_hideTime = m_messageTime > 0 ? Time.time + m_messageTime : 0f;
        m_messageTime = 0f;
        if (!HasParams(1) || !(m_params[0] is MiniTipsData))
        {
            return;
        }
        MiniTipsData data = (MiniTipsData)m_params[0];
        m_txtName.text = data.name ?? "";
        m_txtName.gameObject.TrySetActive(!string.IsNullOrEmpty(data.name));
        m_txtDesc.text = data.dec ?? "";
        if (HasParams(2) && m_params[1] is Vector2)
        {
            Vector2 pos = (Vector2)m_params[1];
            m_tran.position = new Vector3(pos.x, pos.y, m_tran.position.z);
        }
    }

    public override void OnHide()
    {
        m_params = null;
    }

    public override void OnBack()
    {
    }

    public override void OnDestroy()
    {
    }

    public override void Update()
    {
        if (m_hideTime > 0 && Time.time >= m_hideTime && IsOpen())
        {
            m_hideTime = 0f;
            HidePanel();
        }
    }
}
