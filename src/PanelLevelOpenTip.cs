/*
 * Shows a feature-unlock notice whose text and icon come from a ConfigUIOpenLine passed as the
 * first show parameter, and closes when the close image is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelLevelOpenTip : BasePanel
{
    Text txt_des;
    Image btnClose;
    Image Icon;
    public PanelLevelOpenTip()
    {
        SetPanelPrefabPath("UI/Main/PanelLevelOpenTip");
        AddPreLoadRes("Atlas/Common2", EResType.Atlas);
        AddPreLoadRes("UI/Main/PanelLevelOpenTip", EResType.UI);

    }

    public override void Init()
    {
        txt_des = m_tran.Find("txt_des").GetComponent<Text>();
        btnClose = m_tran.Find("btnClose").GetComponent<Image>();
        Icon = m_tran.Find("Icon").GetComponent<Image>();
    }

    public override void InitEvent()
    {
        UGUIClickHandler.Get(btnClose).onPointerClick += btnCloseClick;
    }

    /// <summary>
    /// Only hides the panel. The text and icon are set again on the next show.
    /// </summary>
    private void btnCloseClick(GameObject target, UnityEngine.EventSystems.PointerEventData eventData)
    {
        HidePanel();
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
        // The first parameter must be a ConfigUIOpenLine. The icon name is loaded from the Common2
        // atlas that the constructor preloads.
        ConfigUIOpenLine levelopen = m_params[0] as ConfigUIOpenLine;

        txt_des.text = levelopen.Des;
        ExtendFuncHelper.SetSprite(Icon, ResourceManager.LoadSprite("Common2", levelopen.Icon));
    }

    public override void Update()
    {
    }

}
