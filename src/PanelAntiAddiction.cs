/*
 * Form that collects a name and an 18-character ID number, checks them locally and sends them to
 * the server. Every message is shown in the panel's inner PanelTip box rather than in a separate
 * panel. The server's reply sets AntiAddictionManager's state, and on success AddTimer runs with
 * state Pass, which clears the play-time timers.
 */
using System.Text.RegularExpressions;
using UnityEngine.UI;
public class PanelAntiAddiction : BasePanel
{
    private InputField m_nameInput;
    private InputField m_idInput;

    private Text m_content;
    private UnityEngine.RectTransform m_tranOk;
    public PanelAntiAddiction()
    {
        SetPanelPrefabPath("UI/AntiAddiction/PanelAntiAddiction");
        AddPreLoadRes("UI/AntiAddiction/PanelAntiAddiction", EResType.UI);
        AddPreLoadRes("Atlas/Common", EResType.Atlas);
    }

    public override void Init()
    {
        m_nameInput = m_tran.Find("name").GetComponent<InputField>();
        m_idInput = m_tran.Find("id").GetComponent<InputField>();
        m_content = m_tran.Find("PanelTip/background/Text").GetComponent<Text>();
        m_tranOk = m_tran.Find("PanelTip/background/btnOk").GetComponent<UnityEngine.RectTransform>();
    }

	public override void InitEvent()
	{
        UGUIClickHandler.Get(m_tran.Find("Button")).onClick = ClickSure;
        UGUIClickHandler.Get(m_tran.Find("CloseBtn")).onClick = ClickClose;
        UGUIClickHandler.Get(m_tranOk).onClick = OnOkClick;
    }

    /// <summary>
    /// The OK button only hides the inner tip box; the panel itself stays open.
    /// </summary>
    void OnOkClick(UnityEngine.GameObject target, UnityEngine.EventSystems.PointerEventData eventData)
    {
        ExtendFuncHelper.TrySetActive(m_tran.Find("PanelTip").gameObject, false);
    }

    void ClickClose(UnityEngine.GameObject target, UnityEngine.EventSystems.PointerEventData eventData)
    {
        HidePanel();
    }

    void ClickSure(UnityEngine.GameObject target, UnityEngine.EventSystems.PointerEventData eventData)
    {

        if (m_nameInput.text.Length == 0)
        {
            ShowTipPanel("Enter a name");
            return;
        }

        // A name that contains any of these punctuation characters after trimming is rejected.
        Regex rgx = new Regex("[~`!@#$%^&*=;':{}.,<>/?]");
        bool containsKeyWord = rgx.IsMatch(m_nameInput.text.Trim());
        if (containsKeyWord)
        {
            ShowTipPanel("Name format error");
            return;
        }


        if (m_idInput.text.Trim().Length != 18)
        {
            ShowTipPanel(LanguageManager.GetWord("PanelAntiAddiction.192c"));
            return;
        }

        // Because the length is already fixed at 18, the match spans the whole ID: 17 digits
        // followed by one character from the class.
        Regex rgx2 = new Regex("[0-9]{17}[0-9|X|x]{1}");
        bool isMatch = rgx2.IsMatch(m_idInput.text.Trim());
        if (!isMatch)
        {
            ShowTipPanel("Invalid information, please confirm and try it again.");
            return;
        }

        bool has = IDCheck(m_idInput.text.Trim());
        if (!has)
        {
            ShowTipPanel("Invalid information, please confirm and try it again.");
            return;
        }


        ProtoHandler.SendProto(new tos_player_anti_addiction(){player_name = m_nameInput.text.Trim(),id = m_idInput.text.Trim()});
    }

    /// <summary>
    /// Reads the birth date from fixed offsets: characters 6-9 are the year, 10-11 the month and
    /// 12-13 the day. For example, 19900215 there gives 1990, 2 and 15 and passes. The check needs
    /// year 1900 or later, month 1-12 and day 1-31.
    /// </summary>
    bool IDCheck(string id)
    {
        int year = int.Parse(id.Substring(6, 4));
        int month = int.Parse(id.Substring(10, 2));
        int day = int.Parse(id.Substring(12, 2));
        if (year >= 1900 && month > 0 && month < 13 && day > 0 && day < 32)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

	/// <summary>
	/// A reply of 1 means the check passed and 0 that it failed; any other value closes the panel
	/// without a message.
	/// </summary>
	private void Toc_player_anti_addiction(toc_player_anti_addiction toc_data)
    {
        if (toc_data.anti_addiction == 1)
        {
            AntiAddictionManager.Instance.state = AntiAddictionState.Pass;
            // With state Pass, AddTimer cancels the pending play-time notices and returns.
            AntiAddictionManager.AddTimer();
            ShowTipPanel(LanguageManager.GetWord("PanelAntiAddiction.Success"));
        }
        else if (toc_data.anti_addiction == 0)
        {
            AntiAddictionManager.Instance.state = AntiAddictionState.NotPass;
            ShowTipPanel(LanguageManager.GetWord("PanelAntiAddiction.PassFail"));
        }
        else
        {
            HidePanel();
        }
    }

    /// <summary>
    /// Server error text is shown in the same inner tip box.
    /// </summary>
    private void Toc_player_err_msg(toc_player_err_msg proto)
    {
        ShowTipPanel(proto.err_msg);
    }

    private void ShowTipPanel(string msg)
    {
        ExtendFuncHelper.TrySetActive(m_tran.Find("PanelTip").gameObject, true);
        m_content.text = msg;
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

    public override void OnShow()
    {
        
    }

    public override void Update()
    {
        
    }
}
