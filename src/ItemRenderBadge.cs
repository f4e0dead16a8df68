using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Badge toggle cell: icon, a mask while the mission is not done, and a check graphic used by the
/// toggle.
/// </summary>
public class ItemRenderBadge : ItemRender
{
    public Toggle Toggle;
    private Image mask;
    private Image icon;

    public override void Awake()
    {
        Toggle = GetComponent<Toggle>();
        // The icon is created before mask and check so it is drawn underneath them.
        icon = new GameObject("imgIcon").AddComponent<Image>();
        icon.rectTransform.SetUILocation(m_tran, 0f, 0f);

        mask = new GameObject("imgMask").AddComponent<Image>();
        // Mask and check stretch over the whole cell through full anchors and zero size delta.
        mask.gameObject.AddMissingComponent<RectTransform>();
        mask.rectTransform.anchorMin = Vector2.zero;
        mask.rectTransform.anchorMax = Vector2.one;
        mask.rectTransform.SetParent(m_tran, false);
        mask.rectTransform.anchoredPosition = Vector2.zero;
        mask.rectTransform.sizeDelta = Vector2.zero;
        ExtendFuncHelper.SetSprite(mask, ResourceManager.LoadSprite("Main", "badgeMask"));
        Image check = new GameObject("Checkmark").AddComponent<Image>();
        check.gameObject.AddMissingComponent<RectTransform>();
        check.rectTransform.anchorMin = Vector2.zero;
        check.rectTransform.anchorMax = Vector2.one;
        check.rectTransform.SetParent(m_tran, false);
        check.rectTransform.anchoredPosition = Vector2.zero;
        check.rectTransform.sizeDelta = Vector2.zero;
        ExtendFuncHelper.SetSprite(check, ResourceManager.LoadSprite("Main", "badgeCheck"));
        GetComponent<Toggle>().graphic = check;
    }

    protected override void OnSetData(object data)
    {
        // Data is the mission id, used both for the dower config row and the mission state.
        int missionId = (int)data;
        ConfigDowerAttrLine currDower = ConfigManager.GetConfig<ConfigDowerAttr>().GetLine(missionId);
        SyncMission  mission = 졶.PlayerMissionData.singleton.GetMission(missionId);
        mask.enabled = mission.m_status != SyncMission.MISSION_STATE.DONE;
        if (!string.IsNullOrEmpty(currDower.Icon))
        {
            ExtendFuncHelper.SetSprite(icon, ResourceManager.LoadSprite("Icon", currDower.Icon));
        }
        else
        {
            icon.enabled = string.IsNullOrEmpty(currDower.Icon);
        }
        icon.SetNativeSize();
    }
}

/// <summary>
/// Badge mission row: description, and progress until done, after which a done mark replaces it.
/// </summary>
public class ItemRenderBadgeTask : ItemRender
{
    private Text lblDesc;
    private Text lblProgress;
    private Image imgDown;

    public override void Awake()
    {
        lblDesc = m_tran.Find("txtDesc").GetComponent<Text>();
        lblProgress = m_tran.Find("txtProgress").GetComponent<Text>();
        imgDown = m_tran.Find("imgDown").GetComponent<Image>();
    }

    protected override void OnSetData(object data)
    {
        int missionId = (int)data;
        ConfigMissionLine currDower = ConfigManager.GetConfig<ConfigMission>().GetLine(missionId);
        lblDesc.text = currDower.Desc;
        SyncMission mission = 졶.PlayerMissionData.singleton.GetMission(missionId);
        // Shown as "(done/needed)", e.g. "(3/10)".
        lblProgress.text = string.Format("({0}/{1})", mission.m_doneCount, mission.m_configCount);
        lblProgress.enabled = mission.m_status != SyncMission.MISSION_STATE.DONE;
        imgDown.enabled = mission.m_status == SyncMission.MISSION_STATE.DONE;
    }
}
