/*
 * List item for one team title. It shows the title name, plus a bubble tip while the title has
 * unclaimed entries. OnSetData stores the data and calls UpdateView. UpdateView reads only
 * m_titleData, so it can also be called again after that data changes. data and GetTeamId expose
 * the stored title and need SetData to have run first.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.EventSystems;

public class ItemTeamTitle : ItemRender
{
    //data
    private AchiveTeamTitle m_titleData;

    /// <summary>
    /// 名字
    /// </summary>
    private Text m_txtName;

    private GameObject m_bubbleTip;


    public override void Awake()
    {
        m_txtName = transform.Find("name").GetComponent<Text>();

        // The bubble is looked up by name, so a missing "bubble_tip" child makes .gameObject
        // throw.
        m_bubbleTip = transform.Find("bubble_tip").gameObject;
    }

    protected override void OnSetData(object data)
    {
        m_titleData = data as AchiveTeamTitle;

        m_txtName.text = m_titleData.name;

        ConfigAchievementIcon confAchieveIcon = ConfigManager.GetConfig<ConfigAchievementIcon>();
        ConfigAchievementIconLine line = confAchieveIcon.GetLine(m_titleData.badge);

        UpdateView();
    }

    public void SetNameColorWhite(bool bWhite)
    {
        if (bWhite)
        {
            // Both branches assign opaque white.
            m_txtName.color = new Color32(255, 255, 255, 255);
        }
        else
        {
            m_txtName.color = new Color32(255, 255, 255, 255);
        }
    }

    /// <summary>
    /// data
    /// </summary>
    public AchiveTeamTitle data
    {
        get
        {
            return m_titleData;
        }
    }

    public int GetTeamId()
    {
        // Throws before SetData, because m_titleData is still null.
        return m_titleData.teamId;
    }

    public void UpdateView()
    {
        //进度条
        float value2 = (float)m_titleData.gettedPoint / (float)m_titleData.sumPoint;

        // Any unclaimed entry, one or more, shows the tip.
        if (m_titleData.un_get_num > 0)
        {
            ExtendFuncHelper.TrySetActive(m_bubbleTip, true);
        }
        else
        {
            ExtendFuncHelper.TrySetActive(m_bubbleTip, false);
        }
    }
}
