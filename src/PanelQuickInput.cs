/*
 * Shows a modal list of quick phrases under mask/anchor/content. Clicking a phrase sends it as a
 * fight-chat request and closes the panel, while clicking the mask closes the panel without
 * sending anything. The items are built in Init, not on each show.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// 快捷语输入面板
/// </summary>
public class PanelQuickInput : BasePanel
{
    private Transform m_transContent;//快捷语box

    public PanelQuickInput()
    {
        this.SetPanelPrefabPath("UI/Chat/PanelQuickInput");
        this.AddPreLoadRes("UI/Chat/PanelQuickInput", EResType.UI);
        this.AddPreLoadRes("UI/Chat/ItemQuickInput", EResType.UI);
        this.AddPreLoadRes("Atlas/Common", EResType.Atlas);
    }

    #region Overview
    public override void Init()
    {
        m_transContent = this.m_tran.transform.Find("mask/anchor/content");
        InitQuickInputBox();
    }

    public override void InitEvent()
    {
        Transform transTemp = this.m_tran.Find("mask");
        transTemp.gameObject.AddClick(OnMaskClick);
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
    #endregion

    private void InitQuickInputBox()
    {
        // Type 2 selects this panel's phrase list; the chat bar uses type 1.
        QuickInputItem.CreateQuickInputBox(m_transContent, 2, OnQuickInputItemClick);
    }

    private void OnQuickInputItemClick(ConfigQuickInputLine config)
    {
        SendChatMsg(config);
        // The panel closes after every click, even when config is null and nothing is sent.
        HidePanel();
    }

    #region 

    private void OnMaskClick(GameObject target, PointerEventData eventData)
    {
        HidePanel();
    }
    #endregion

    #region 指令

    private void SendChatMsg(ConfigQuickInputLine config)
    {
        if (config == null)
        {
            return;
        }
        // The phrase text goes through the word filter, and command_id carries the phrase ID.
        tos_fight_chat request = new tos_fight_chat()
        { type = 1, msg = Common.WordFilter.ReplaceWord(config.Text), command_id = config.ID };
        NetClient.Send(request);
    }
    #endregion
}
