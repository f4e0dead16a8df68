/*
 * Edits a corps join rule held in curType and curRank. OnShow decodes the incoming enter rank into
 * that pair. Two drop lists let the player change each value, and showViewInfo redraws the labels
 * and backgrounds after every change. Agree encodes the pair back into one rank, sends it in
 * tos_corps_set_enter_rank and hides the panel. The encoding is -1 for DISALLOW, 0 for CHECK, and
 * the selected rank for NONE.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PanelCorpsSetting : BasePanel
{
    /// <summary>
    /// Index 0 is blank, so SETTING_TYPE values 1 to 3 index their labels directly.
    /// </summary>
    public static string[] SETTING_NAME = new string[]{"", "Join without verification", "Corps Leader's approval is required", "Reject everyone to join"};
    /// <summary>
    /// Indexed by curRank. "No rank" at index 0 shows only after OnShow decodes -1 or 0, because
    /// the rank drop list offers 1 to 6.
    /// </summary>
    public static string[] SETTING_RANK = new string[]{"No rank", "Bronze", "Silver", "Gold", "Deluxe Platinum", "Diamond", "King"};
    public enum SETTING_TYPE
    {
        NONE=1,
        CHECK=2,
        DISALLOW=3
    }

    private ItemDropInfo[] m_settingClassifyArr;
    private ItemDropInfo[] m_settingRankArr;

    private Text typeText;
    private Text rankText;
    private Text limitInfoText;

    private int enter_rank;
    private int curType = 1;
    private int curRank = 1;
    private int curLimit = -1;

    private Image activeBg;
    private Image deActiveBg;

    private GameObject settingGo;
    private GameObject chooseGo;

    public PanelCorpsSetting()
    {
        SetPanelPrefabPath("UI/Corps/PanelCorpsSetting");

        AddPreLoadRes("UI/Corps/PanelCorpsSetting", EResType.UI);
    }

    public override void Init()
    {
        // Each item's type is its numeric value as a string, and OnDropListItemSelected parses it
        // back with int.Parse.
        m_settingClassifyArr = new ItemDropInfo[]{
            new ItemDropInfo{type = ((int)SETTING_TYPE.NONE).ToString(), subtype = "", label = SETTING_NAME[(int)SETTING_TYPE.NONE]},
            new ItemDropInfo{type = ((int)SETTING_TYPE.CHECK).ToString(), subtype = "", label = SETTING_NAME[(int)SETTING_TYPE.CHECK]},
            new ItemDropInfo{type = ((int)SETTING_TYPE.DISALLOW).ToString(), subtype = "", label = SETTING_NAME[(int)SETTING_TYPE.DISALLOW]}
        };
        m_settingRankArr = new ItemDropInfo[]{
            new ItemDropInfo{type = "1", subtype = "", label = SETTING_RANK[1]},
            new ItemDropInfo{type = "2", subtype = "", label = SETTING_RANK[2]},
            new ItemDropInfo{type = "3", subtype = "", label = SETTING_RANK[3]},
            new ItemDropInfo{type = "4", subtype = "", label = SETTING_RANK[4]},
            new ItemDropInfo{type = "5", subtype = "", label = SETTING_RANK[5]},
            new ItemDropInfo{type = "6", subtype = "", label = SETTING_RANK[6]}
        };

        m_tran.Find("InputText").gameObject.AddComponent<InputFieldFix>();

        typeText = m_tran.Find("Condition/Text").GetComponent<Text>();
        settingGo = m_tran.Find("Condition").gameObject;

        rankText = m_tran.Find("Choose/Text").GetComponent<Text>();
        chooseGo = m_tran.Find("Choose").gameObject;

        limitInfoText = m_tran.Find("LimitInfoText").GetComponent<Text>();

        deActiveBg = m_tran.Find("DisActiveBg").GetComponent<Image>();
        activeBg = m_tran.Find("ActiveBg").GetComponent<Image>();
    }

    public override void Update()
    {

    }

    public override void InitEvent()
    {
        UGUIClickHandler.Get(m_tran.Find("close").gameObject).onPointerClick += OnClkClose;
        UGUIClickHandler.Get(m_tran.Find("agree").gameObject).onPointerClick += OnClkAgree;
        UGUIClickHandler.Get(settingGo).onPointerClick += OnClkSetting;
        UGUIClickHandler.Get(chooseGo).onPointerClick += OnClkChoose;
    }

    public override void OnShow()
    {
        // With no parameter, curType and curRank keep their earlier values and the labels are not
        // redrawn.
        if(m_params.Length < 1)
        {
            return;
        }
        enter_rank = (int)m_params[0];
        // For example, enter_rank 3 becomes NONE with rank 3 ("Gold"), -1 becomes DISALLOW, and 0
        // becomes CHECK. Both of the last two get rank 0.
        switch (enter_rank)
        {
            case -1:
            curType = (int)SETTING_TYPE.DISALLOW;
            curRank = 0;
            break;
            case 0:
            curType = (int)SETTING_TYPE.CHECK;
            curRank = 0;
            break;
            default:
            curType = (int)SETTING_TYPE.NONE;
            curRank = enter_rank;
            break;
        }
        showViewInfo();
    }

    private void showViewInfo()
    {
        typeText.text = SETTING_NAME[curType];
        rankText.text = SETTING_RANK[curRank];
        // Only NONE highlights the limit text and shows the active background. The colour
        // components are 0–255 values divided by 255.
        if(curType == (int)SETTING_TYPE.NONE)
        {
            limitInfoText.color = new Color(126f/255f, 197f/255f, 1f);
            deActiveBg.enabled = false;
            activeBg.enabled = true;
        }
        else
        {
            limitInfoText.color = new Color(132f/255f, 132f/255f, 132f/255f);
            deActiveBg.enabled = true;
            activeBg.enabled = false;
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

    protected void OnClkClose(GameObject target, PointerEventData eventData)
    {
        HidePanel();
    }

    protected void OnClkAgree(GameObject target, PointerEventData eventData)
    {
        var rank = 0;
        // Inverse of the OnShow mapping: NONE sends curRank, CHECK sends 0 and DISALLOW sends -1,
        // so reopening with the sent value restores the same choice.
        switch(curType)
        {
            case (int)SETTING_TYPE.NONE:
            rank = curType;
            rank = curRank;
            break;
            case (int)SETTING_TYPE.CHECK:
            rank = 0;
            break;
            case (int)SETTING_TYPE.DISALLOW:
            rank = -1;
            break;
        }
        NetLayer.Send(new tos_corps_set_enter_rank(){rank = rank});

        // The panel closes right after sending, without waiting for any reply.
        HidePanel();
    }

    protected void OnClkSetting(GameObject target, PointerEventData evetData)
    {
        UIManager.ShowDropList(m_settingClassifyArr, OnDropListItemSelected, m_tran, target, 400, 40f);
    }

    protected void OnClkChoose(GameObject target, PointerEventData evetData)
    {
        UIManager.ShowDropList(m_settingRankArr, OnDropListItemSelectedRank, m_tran, target, 400, 40f);
    }

    private void OnDropListItemSelected(ItemDropInfo data)
    {
        UIManager.HideDropList();
        // The string comes from m_settingClassifyArr, so it parses to 1, 2 or 3.
        curType = int.Parse(data.type);
        if(curType == (int)SETTING_TYPE.NONE && curRank < 1)
        {
            curRank = int.Parse(m_settingRankArr[0].type);
        }
        showViewInfo();
    }

    private void OnDropListItemSelectedRank(ItemDropInfo data)
    {
        UIManager.HideDropList();
        // If NONE is then chosen with curRank still 0 from OnShow, OnDropListItemSelected raises it
        // to the first listed rank.
        curRank = int.Parse(data.type);
        showViewInfo();
    }
}
