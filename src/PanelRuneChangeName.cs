/*
 * Dialog that renames a rune page. OnShow records the page index passed as the first parameter and
 * clears the input. The confirm button sends that index with the typed name to the server, then
 * hides; close and cancel only hide.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;


public class PanelRuneChangeName : BasePanel
{    
    private InputField m_inputName;
    private string m_txtNewName;
    private int m_curPage;

    public PanelRuneChangeName()
    {
        SetPanelPrefabPath("UI/Rune/PanelRuneChangeName");
		
        AddPreLoadRes("UI/Rune/PanelRuneChangeName", EResType.UI);
		AddPreLoadRes("Atlas/Common", EResType.Atlas);
		AddPreLoadRes("Atlas/Rune", EResType.Atlas);
    }

    public override void Init()
    {
        m_inputName = m_tran.Find("frame/change/InputFieldPhone").GetComponent<InputField>();
        m_inputName.gameObject.AddComponent<InputFieldFix>();

    }


    public override void InitEvent()
    {
        UGUIClickHandler.Get(m_tran.Find("frame/Image/close").gameObject).onPointerClick += OnClose;
        UGUIClickHandler.Get(m_tran.Find("frame/change/Cancel").gameObject).onPointerClick += OnCancel;
        UGUIClickHandler.Get(m_tran.Find("frame/change/Sure").gameObject).onPointerClick += OnSure;
    }

    public override void OnShow()
    {
        // Without a parameter, the input and m_curPage keep their values from the previous show.
        if(HasParams(1))
        {
            m_inputName.text = "";
            int n = (int)m_params[0];
            m_curPage = n;
        }
    }

    public override void OnHide()
    {
       
    }
    public void OnClose(GameObject target,PointerEventData data)
    {
        HidePanel();
    }
    public void OnCancel(GameObject target, PointerEventData data)
    {
        HidePanel();
    }
    public void OnSure(GameObject target, PointerEventData data)
    {
        m_txtNewName = m_inputName.text;
        // Only an empty string is refused; a name of spaces has nonzero length and is sent.
        if(m_txtNewName.Length == 0)
        {
            UIManager.ShowTipPanel("Enter new chip page name");
            return;
        }
        NetLayer.Send(new tos_player_name_rune_page() { page_id = m_curPage, name = m_txtNewName });
        HidePanel();
    }

    public override void OnDestroy()
    {
        m_inputName.text = "";
    }

    public override void Update()
    {
    }

    public override void OnBack()
    {
        
    }
}
