/*
 * Collects a report about another player: up to two of four reason toggles plus free text, with
 * the reported player passed as the first show parameter. OnShow resets the title, the selection
 * and the text. SelectToggle keeps toggleselect and each toggle's isOn in step. EndReport accepts
 * the report if at least one toggle or the text is filled, then hides the panel and adds the
 * parameter to the relationship record.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PanelReport : BasePanel
{
    private Text m_title;

    private Toggle[] m_tgs;
    /// <summary>
    /// Zero-based indexes of the selected toggles, at most two, in click order.
    /// </summary>
    private List<int> toggleselect;
    private InputField ipt;

    public PanelReport()
    {
        SetPanelPrefabPath("UI/Report/PanelReport");
        AddPreLoadRes("UI/Report/PanelReport", EResType.UI);
    }

    public override void Init()
    {
        m_title = m_tran.Find("title").GetComponent<Text>();
        m_tgs = new Toggle[4];
        for (int i = 0; i < 4; i++)
        {
            m_tgs[i] = m_tran.Find(string.Format("reportGroup/ItemToggle{0}", i + 1)).gameObject.GetComponent<Toggle>();
        }
        toggleselect = new List<int>();
        ipt = m_tran.Find("InputField").gameObject.GetComponent<InputField>();
        ipt.gameObject.AddComponent<InputFieldFix>();
        
        DontDestroyOnLoad = true;
    }

    public override void InitEvent()
    {
        for (var i = 0; i < 4; i++)
        {
            m_tgs[i].gameObject.OnPointerClick(SelectToggle);
        }
        m_tran.Find("close").gameObject.OnPointerClick((g, p) => { HidePanel(); });
        m_tran.Find("Button").OnPointerClick((target, data) => {
            EndReport();
        });
    }

    void EndReport()
    {
        if (toggleselect.Count > 0 ||
            !string.IsNullOrEmpty(ipt.text))
        {
            TipManager.GetInstance().AddTip("Successfully reported");
            HidePanel();
            // Reads m_params[0], so the panel must have been shown with a parameter.
            recordReport(m_params[0].ToString());
        }
        else
        {
            TipManager.GetInstance().AddTip("Must select at least one option");
        }
    }

    //记录被玩家举报的玩家
    void recordReport(string id)
    {
        if (PlayerInfoRelationship.otherIns != null)
        {
            PlayerInfoRelationship.otherIns.recordId.Add(id);
        }
    }

    void SelectToggle(GameObject targert, PointerEventData eventData)
    {
        // Takes the index from the last character of the object's name, so ItemToggle3 gives 3 - 1
        // = 2; names must end in a digit from 1 to 4.
        int selected = int.Parse( targert.name.ToCharArray()[targert.name.ToCharArray().Length-1].ToString()) - 1;//划分选项
        Toggle selectedtoggle = m_tgs[selected];//获得选项
        // With indexes 0 and 2 selected, clicking index 2 removes it and turns it off, while
        // clicking index 1 shows the limit tip and forces it off.
        if (toggleselect.Count < 2 && !toggleselect.Contains(selected))
        {
            //只有两个选项时 和 选项还没被选上时 才记录选项并选上
            toggleselect.Add(selected);
            selectedtoggle.isOn = true;
        }
        else if (toggleselect.Contains(selected))//如果被选过了
        {
            toggleselect.Remove(selected);
            selectedtoggle.isOn = false;
        }
        else if(toggleselect.Count == 2)
        {
            TipManager.GetInstance().AddTip("Can only select up to two options");
            selectedtoggle.isOn = false;
        }
    }

    void showDropList(GameObject target, PointerEventData data)
    {
        
       
    }

    void OnSelectReportType(ItemDropInfo vo = null)
    {
    }

    public override void OnShow()
    {
        if (HasParams(1))
        {
            m_title.text = string.Format("You are reporting <color=yellow>{0}</color>", m_params[0]);
        }
        // Clears all state on each show, so a reopened panel starts with nothing selected.
        toggleselect.Clear();
        ipt.text = "";
        for(int i = 0; i < 4; i++)
        {
            m_tgs[i].isOn = false;
        }
    }

    public override void Update()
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
}
