/*
 * Shows a full-screen tip card with a confirm button and a toggle, both found under Bottom in
 * Init. InitEvent makes the confirm button close the card and attaches a change handler to the
 * toggle.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


/// <summary>
/// 全屏提示卡片
/// </summary>
public class PanelFullScreenTip : BasePanel
{
    private Button btn_confirm;
    private Toggle tog_show;

    public PanelFullScreenTip()
    {
        this.SetPanelPrefabPath("UI/FullScreenTip/PanelFullScreenTip");
        this.AddPreLoadRes("UI/FullScreenTip/PanelFullScreenTip", EResType.UI);
    }

    public override void Init()
    {
        tog_show = m_tran.Find("Bottom/Toggle").GetComponent<Toggle>();
        btn_confirm= m_tran.Find("Bottom/btn_confirm").GetComponent<Button>();
    }

    /// <summary>
    /// Confirm closes the card through the base panel's HidePanel.
    /// </summary>
    void OnClickLeave(GameObject target, PointerEventData eventdata)
    {
        HidePanel();
    }

    void ScoreValueChange(bool value) {
    }

    public override void InitEvent()
    {
        btn_confirm.gameObject.AddClick(OnClickLeave);
        tog_show.onValueChanged.AddListener(ScoreValueChange);
    }

    public override void OnShow()
    {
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
