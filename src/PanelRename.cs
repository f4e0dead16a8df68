/*
 * Rename dialog. Confirm trims the input and rejects an empty name with a tip, otherwise it passes
 * the name to Game.PlayerProxy.Rename. The server's rename reply then either closes the panel on
 * success or puts the returned name back in the field with a tip.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

class PanelRename : BasePanel
{
    private InputFieldFix m_txtName;

    public PanelRename()
    {
        SetPanelPrefabPath("UI/Main/PanelRename");
        AddPreLoadRes("UI/Main/PanelRename", EResType.UI);
    }

    public override void Init()
    {
        m_txtName = m_tran.Find("name_txt").gameObject.AddComponent<InputFieldFix>();
    }

    public override void InitEvent()
    {
        UGUIClickHandler.Get(m_tran.Find("close_btn")).onClick = delegate (GameObject target, PointerEventData eventData)
        {
            HidePanel();
        };
        UGUIClickHandler.Get(m_tran.Find("confirm_btn")).onClick = OnConfirmBtnClick;
    }
 
    void OnConfirmBtnClick(GameObject target, PointerEventData eventData)
    {
        // Null text stays null and whitespace-only text trims to empty, so both are caught by the
        // check below.
        string playname = m_txtName.text != null ? m_txtName.text.Trim() : null;
        if (string.IsNullOrEmpty(playname))
        {
            TipManager.Instance().ShowTip("Name can't be empty", Vector4.zero, Vector2.zero, 3, 1);
        }
        else
        {
            Game.PlayerProxy.Rename(playname);
        }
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

    void Toc_player_rename(toc_player_rename data)
    {
        if (data.success)
        {
            HidePanel();
        }
        else
        {
            // On failure the field is reset to the name the server sent back.
            m_txtName.text = data.name;
            TipManager.Instance().ShowTip("Name already exists", Vector4.zero, Vector2.zero, 3, 1);
        }
    }
}
