/*
 * Shows badges grouped by rank group, one page per group. Init binds eleven badge slots, a tooltip
 * (name, activation state, condition and a sub-task grid) and a grid of badge properties. OnShow
 * animates the panel in and resets it to group 1. The prev and next buttons move m_curGroup only
 * to a neighbour whose group name is non-empty, and UpdateView then refills the slots, the
 * neighbour labels and the selected badge's tooltip. Slot clicks and UpdateView both go through
 * OnItemBadgeClick, which reads the slot's line id and looks up the matching config and mission
 * entries.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class PanelBadge : BasePanel
{
    private RectTransform m_tranGroup;
    private Button m_btnPrev;
    private Text m_txtPrev;
    private Button m_btnNext;
    private Text m_txtNext;
    private Text m_txtCurRankLevel;
    private ItemRenderBadge[] m_itemBadges;
    private Text m_txtName;
    private Text m_txtActive;
    private Text m_txtActiveCondition;
    private DataGrid m_dataGridSub;
    private DataGrid m_dataGridProp;
    private int m_curGroup;
    
    public PanelBadge()
    {
        SetPanelPrefabPath("count/viewBadge");
    }

    public override void Init()
    {
        m_tranGroup = m_tran.Find("group").GetComponent<RectTransform>();
        m_btnPrev = m_tran.Find("btnPrev").GetComponent<Button>();
        m_txtPrev = m_tran.Find("btnPrev/Text").GetComponent<Text>();
        m_btnNext = m_tran.Find("btnNext").GetComponent<Button>();
        m_txtNext = m_tran.Find("btnNext/Text").GetComponent<Text>();
        m_txtCurRankLevel = m_tran.Find("txtCurRankLevel").GetComponent<Text>();
        
        // The slot count matches the prefab's item1 to item11 children, and UpdateView fills at
        // most this many lines per group.
        m_itemBadges = new ItemRenderBadge[11];
        for (int i = 0; i < m_itemBadges.Length; i++)
        {
            m_itemBadges[i] = m_tran.Find("badge/item" + (i + 1)).gameObject.AddComponent<ItemRenderBadge>();
            UGUIClickHandler.Get(m_itemBadges[i]).onClick = OnItemBadgeClick;
        }
        
        m_txtName = m_tran.Find("group/tooltip/txtName").GetComponent<Text>();
        m_txtActive = m_tran.Find("group/tooltip/txtActive").GetComponent<Text>();
        m_txtActiveCondition = m_tran.Find("group/tooltip/txtActiveCondition").GetComponent<Text>();
        m_dataGridSub = m_tran.Find("group/tooltip/ScrollDataGrid/content").gameObject.AddComponent<DataGrid>();
        m_dataGridSub.SetItemRender(m_tran.Find("group/tooltip/ScrollDataGrid/content/item"), typeof(ItemRenderBadgeTask));
        m_dataGridSub.useClickEvent = false;
        m_dataGridSub.autoSelectFirst = false;
        
        m_dataGridProp = m_tran.Find("group/prop/propScrollDataGrid/content").gameObject.AddComponent<DataGrid>();
        m_dataGridProp.useClickEvent = false;
        m_dataGridProp.autoSelectFirst = false;
        m_dataGridProp.SetItemRender(m_tran.Find("group/prop/propScrollDataGrid/content/item"), typeof(ItemRenderHeroProp));
    }

    private void OnItemBadgeClick(GameObject target, PointerEventData eventData)
    {
        // The slot's render data is the config line id that UpdateView gave it. That same id keys
        // the badge config line, the player's mission and the mission config line.
        int badgeIndex = (int)(target.GetComponent<ItemRenderBadge>().m_renderData);
        var badgeLine = ConfigManager.GetConfig<ConfigDowerAttr>().GetLine(badgeIndex);
        var mission = 졶.PlayerMissionData.singleton.GetMission(badgeIndex);

        // DispName is a format string filled with the absolute scaled value; for example,
        // PropValue -0.05 with DispFactor 100 gives 5.
        m_txtName.text = string.Format(badgeLine.DispName, Mathf.Abs(badgeLine.PropValue * badgeLine.DispFactor));
        m_txtActive.text = mission.m_status == SyncMission.MISSION_STATE.DONE ? "Activated" : "Inactive";
        m_txtActiveCondition.text = "Condition\n" + badgeLine.Condition;

        var missionLine = ConfigManager.GetConfig<ConfigMission>().GetLine(badgeIndex);
        // A badge whose mission requires finishing other missions lists those mission ids as sub
        // tasks, parsed from the string params; a non-numeric param makes int.Parse throw a
        // FormatException. Any other badge shows itself as its single task.
        if (missionLine.Cond == "finish_mission")
        {
            object[] data = new object[missionLine.Params.Length];
            for (int i = 0; i < data.Length; i++)
            {
                data[i] = int.Parse(missionLine.Params[i]);
            }
            m_dataGridSub.Data = data;
        }
        else
        {
            m_dataGridSub.Data = new object[] { badgeIndex };
        }
    }
    
    public override void InitEvent()
    {
        UGUIClickHandler.Get(m_tran.Find("btnBack")).onClick = delegate { UIManager.ShowPanel<PanelMain2>(); };
        UGUIClickHandler.Get(m_btnPrev).onClick = OnPageBtnClick;
        UGUIClickHandler.Get(m_btnNext).onClick = OnPageBtnClick;
    }

    private void OnPageBtnClick(GameObject target, PointerEventData eventdata)
    {
        // A page step happens only when the neighbouring group has a name, so paging stops at
        // either end. UpdateView runs in every case.
        if (target == m_btnPrev.gameObject)
        {
            string name = ConfigManager.GetConfig<ConfigDowerAttr>().GetGroupName(m_curGroup - 1);
            if (!string.IsNullOrEmpty(name))
            {
                m_curGroup--;
            }
        }
        else if (target == m_btnNext.gameObject)
        {
            string name = ConfigManager.GetConfig<ConfigDowerAttr>().GetGroupName(m_curGroup + 1);
            if (!string.IsNullOrEmpty(name))
            {
                m_curGroup++;
            }
        }
        UpdateView();
    }

    public override void OnShow()
    {
        UIManager.GetPanel<PanelShop>().SetMoneyVisible(false);
        EquipDialogManager.DoShowEquipDialog(false);

        // The group starts 150 units to the left with the panel fully transparent, then slides
        // into place and fades in over 0.2 seconds.
        m_tranGroup.anchoredPosition = new Vector2(-150, 0);
        Alpha = 0;
        TweenAnchoredPosition.Begin(m_tranGroup.gameObject, 0.2f, Vector2.zero);
        TweenPanelAlpha.Begin(m_go, this, 0.2f, 1);

        // Each opening starts from group 1, not from the last page viewed.
        m_curGroup = 1;
        UpdateView();
    }

    private void UpdateView()
    {
        // A neighbour without a name is labelled 'None' and its button is grayed. The button still
        // takes clicks, and OnPageBtnClick does the range check.
        string name = ConfigManager.GetConfig<ConfigDowerAttr>().GetGroupName(m_curGroup - 1);
        m_txtPrev.text = !string.IsNullOrEmpty(name) ? name : "None";
        Util.SetGoGrayShader(m_btnPrev.gameObject, string.IsNullOrEmpty(name));
        name = ConfigManager.GetConfig<ConfigDowerAttr>().GetGroupName(m_curGroup + 1);
        m_txtNext.text = !string.IsNullOrEmpty(name) ? name : "None";
        Util.SetGoGrayShader(m_btnNext.gameObject, string.IsNullOrEmpty(name));
        name = ConfigManager.GetConfig<ConfigDowerAttr>().GetGroupName(m_curGroup);
        m_txtCurRankLevel.text = !string.IsNullOrEmpty(name) ? name : "None";

        List<int> lineIDs = ConfigManager.GetConfig<ConfigDowerAttr>().GetLinesByRankGroup(m_curGroup);
        // Slots past the group's line count are hidden and deselected, so none keeps the data from
        // the previously shown group.
        for (int i = 0; i < lineIDs.Count; i++)
        {
            m_itemBadges[i].gameObject.SetActive(true);
            m_itemBadges[i].SetData(lineIDs[i]);
        }
        for (int i = lineIDs.Count; i < m_itemBadges.Length; i++)
        {
            m_itemBadges[i].gameObject.SetActive(false);
            m_itemBadges[i].Toggle.isOn = false;
        }
        // A slot still toggled on from before keeps the selection and refreshes the tooltip; if
        // none is on, the first slot is selected. OnItemBadgeClick ignores its event data, so null
        // is passed.
        bool onSelected = false;
        for (int i = 0; i < m_itemBadges.Length; i++)
        {
            if (m_itemBadges[i].Toggle.isOn)
            {
                onSelected = true;
                OnItemBadgeClick(m_itemBadges[i].gameObject, null);
                break;
            }
        }
        if (!onSelected)
        {
            m_itemBadges[0].Toggle.isOn = true;
            OnItemBadgeClick(m_itemBadges[0].gameObject, null);
        }
        
        // The property grid is refilled on every view update, whichever group is shown.
        m_dataGridProp.Data = ItemDataManager.GetBadgePropRenderInfos();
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
