/*
 * Shows how many new fans the player gained. Each show slides the view in from the left, and both
 * the OK and close buttons simply hide the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelNewFansTip : BasePanel
{
    private RectTransform m_tranView;
    private Text m_txtContent;
    private Button m_btnOk;

    private Vector2 m_originPos;

    public PanelNewFansTip()
    {
        SetPanelPrefabPath("UI/Main/PanelNewFansTip");
        AddPreLoadRes("UI/Main/PanelNewFansTip", EResType.UI);
    }

    public override void Init()
    {
        m_tranView = m_tran.Find("view").GetComponent<RectTransform>();
        m_txtContent = m_tran.Find("view/txtContent").GetComponent<Text>();
        m_btnOk = m_tran.Find("view/btnOk").GetComponent<Button>();

        // Captured once in Init, so every show slides back to the same resting spot even if an
        // earlier slide was cut short.
        m_originPos = m_tranView.anchoredPosition;
    }

    public override void InitEvent()
    {
        UGUIClickHandler.Get(m_btnOk.gameObject).AddClick(OnBtnOkClick);

        UGUIClickHandler.Get(m_tran.Find("view/btnClose")).AddClick((target, eventData) =>
        {
            HidePanel();
        });
    }

    void OnBtnOkClick(GameObject target, UnityEngine.EventSystems.PointerEventData eventdata)
    {
        HidePanel();
    }

    public override void OnShow()
    {
        // Starts 250 units left of rest and tweens back over 0.2 seconds.
        m_tranView.anchoredPosition = m_originPos + new Vector2(-250, 0);
        TweenAnchoredPosition.Begin(m_tranView.gameObject, .2f, m_originPos);

        // Without a parameter the slide still plays and the text keeps its previous content.
        if (!HasParams(1))
        {
            return;
        }
        // The parameter must be a boxed int; any other boxed type fails to unbox here.
        int add = (int)m_params[0];
        m_txtContent.text = string.Format("You have {0} new fans", add);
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
