/*
 * Sends a corps recruitment message to chat, with an optional note and an apply link that carries
 * the corps id. The cooldown is shared with ChatManager through topMsgTime and topMsgSpace. OnShow
 * and Update compute the remaining seconds and show them on the send button until they reach zero.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

internal class PanelCorpsRecruit : BasePanel
{
    public Text title_txt;
    public InputField content_txt;
    public Button action_btn;
    private float _cd;

    public PanelCorpsRecruit()
    {
        SetPanelPrefabPath("UI/Corps/PanelCorpsRecruit");
        AddPreLoadRes("UI/Corps/PanelCorpsRecruit", EResType.UI);
    }

    public override void Init()
    {

        title_txt = m_tran.Find("frame/title_txt").GetComponent<Text>();
        content_txt = m_tran.Find("frame/content_txt").GetComponent<InputField>();
        content_txt.gameObject.AddComponent<InputFieldFix>();
        action_btn = m_tran.Find("frame/btnOk").GetComponent<Button>();

    }

    public override void InitEvent()
    {
        m_tran.Find("frame/btnClose").AddClick(delegate(GameObject target, PointerEventData evt)
        {
           HidePanel();
        });

        m_tran.Find("frame/btnOk").AddClick(OnActionBtnClick);
       
    }
    
    void OnActionBtnClick(GameObject target, PointerEventData eventData)
    {
        // Blocks sending while any cooldown remains, as last computed by OnUpdateData.
        if (_cd > 0)
        {
            TipsManager.Instance.ShowTips("Corps recruitment cooling down");
            return;
        }
 
        // Slot {0} takes the trimmed note followed by ", ", or nothing when the note is empty.
        // Slot {1} puts the corps id inside the apply_corps link, and slot {2} is the corps name.
        var content = content_txt.text != null ? content_txt.text.Trim() : "";
        var msg = "Corps {2} is recruiting members, {0}"
            + "<color=#8600FFFF><a=apply_corps|{1}>I want to apply</a></color>";
        // Setting topMsgTime before sending starts the shared cooldown that OnUpdateData reads.
        Singleton<ChatManager>.Instance.topMsgTime = Time.realtimeSinceStartup;
        ChatModel.SendChatMsg(1, 0L,
            string.Format(msg,
                !string.IsNullOrEmpty(content) ? content + ", " : "",
                CorpsDataManager.m_corpsData.corps_id,
                CorpsDataManager.m_corpsData.name),
            null, 0, 0, "");

        TipsManager.Instance.ShowTips("Recruitment sent");
        
        HidePanel();

    }

    public override void OnShow()
    {
        OnUpdateData();
    }

    void OnUpdateData()
    {
        // Remaining time is topMsgTime + topMsgSpace - now, never below zero. For example 100 + 30
        // - 110 gives 20, shown as "Send (20)". When topMsgTime is zero there is no cooldown.
        _cd = Singleton<ChatManager>.Instance.topMsgTime > 0 ? 
            Singleton<ChatManager>.Instance.topMsgTime + Singleton<ChatManager>.Instance.topMsgSpace - Time.realtimeSinceStartup : 0;
        _cd = Mathf.Max(_cd, 0);
        if (_cd > 0)
        {
            action_btn.transform.Find("Text").GetComponent<Text>().text = string.Format("Send ({0})", (int)_cd);
        }
        else
        {
            action_btn.transform.Find("Text").GetComponent<Text>().text = "Send";
        }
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
        // Stops recomputing once the cooldown has reached exactly zero, since the clamp in
        // OnUpdateData makes it land there.
        if (_cd == 0) return;
        OnUpdateData();
    }
}
