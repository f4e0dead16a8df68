/*
 * Lets the player rename the corps. A confirm click trims the entered name, rejects an empty one
 * and sends a change request. The reply handler then writes the new name into the input box and
 * the cached corps data, closes the panel if it is open and dispatches "ui_change_corps".
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

public class PanelCorpsRename : BasePanel
{
    #region Var
    InputFieldFix m_txtName;
    #endregion


    public PanelCorpsRename()
    {
        SetPanelPrefabPath("UI/Corps/PanelCorpsRename");
        AddPreLoadRes("UI/Corps/PanelCorpsRename", EResType.UI);
    }


    public override void Init()
    {
        m_txtName = m_tran.Find("name_txt").gameObject.AddComponent<InputFieldFix>();
    }

    public override void InitEvent()
    {

        // 关闭界面按钮事件
        m_tran.Find("close_btn").AddClick(delegate(GameObject target, PointerEventData arg)
        {
            HidePanel();
        });


        m_tran.Find("confirm_btn").AddClick(OnConfirmBtnClick);
    }

    void OnConfirmBtnClick(GameObject target, PointerEventData eventData)
    {
        // A name made only of spaces trims to empty and is rejected before anything is sent.
        var content = m_txtName.text != null ? m_txtName.text.Trim() : null;
        if (string.IsNullOrEmpty(content))
        {
            TipsManager.Instance.ShowTips("Name can't be empty");
            return;
        }

        NetClient.Send(new tos_corps_change_name { corps_name = content });
    }

    void Toc_corps_change_name(toc_corps_change_name data)
    {
        // Updates the cached corps name before dispatching "ui_change_corps", so listeners of that
        // event read the new name.
        m_txtName.text = data.corps_name;
        CorpsDataManager.m_corpsData.name = data.corps_name;
        TipsManager.Instance.ShowTips("Successfully renamed");

        if (UIManager.IsOpen<PanelCorpsRename>())
		{
            UIManager.HidePanel<PanelCorpsRename>();
		}
		GameDispatcher.Dispatch("ui_change_corps");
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

    /// <summary>
    /// 帧刷新
    /// </summary>
    public override void Update()
    {
    }
}
