/*
 * List item for one achievement. OnSetData shows the name, splitting a level suffix off into its
 * own badge; it grays the item when the stat is AS_GETTED and shows the bubble only when it is
 * AS_UN_GET. The icon comes from the achievement icon config by the data's badge. When that lookup
 * finds nothing, it comes from the badge of the matching team title in
 * AchieveManager.m_dicAchieveTeamTitle. OnClickGet sends the reward request only in the AS_UN_GET
 * state. The other click handlers have empty bodies.
 */
using UnityEngine.UI;
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.EventSystems;

/// <summary>
/// 成就
/// </summary>
public class ItemAchievement : ItemRender
{
    //data
    private AchivementData m_achieveData;

    /// <summary>
    /// 名字
    /// </summary>
    private Text m_txtName;

    /// <summary>
    /// 等级
    /// </summary>
    private GameObject m_goLv;

    /// <summary>
    /// 等级文本
    /// </summary>
    private Text m_txtLv;

    /// <summary>
    /// 图标
    /// </summary>
    private Image m_imgIcon;


    /// <summary>
    /// 获取气泡
    /// </summary>
    private GameObject m_bubbleGet;

    public override void Awake()
    {
        m_txtName = transform.Find("name").GetComponent<Text>();
        m_goLv = transform.Find("lvl").gameObject;
        m_txtLv = transform.Find("lvl/Text").GetComponent<Text>();
        m_imgIcon = transform.Find("icon").GetComponent<Image>();
        m_bubbleGet = transform.Find("bubble").gameObject;
        // The bubble starts hidden until OnSetData decides its state.
        ExtendFuncHelper.TrySetActive(m_bubbleGet, false);
    }

    protected override void OnSetData(object data)
    {
        m_achieveData = data as AchivementData;

        m_txtName.text = m_achieveData.name;
        // A name containing "Lv" must also contain '·' before the level. "A·Lv2" splits into "A"
        // for the name and "Lv2" for the level text.
        string[] names = m_achieveData.name.Split('·');
        if (m_achieveData.name.Contains("Lv"))
        {
            ExtendFuncHelper.TrySetActive(m_goLv, true);
            m_txtLv.text = names[1];
            m_txtName.text = names[0];
        }
        else
        {
            ExtendFuncHelper.TrySetActive(m_goLv, false);
        }

        // Only AS_GETTED is grayed; every other stat gets the normal shader back, which undoes
        // gray left on a reused item.
        if (m_achieveData.stat == Achieve_Stat.AS_GETTED)
        {
            Util.SetGoGrayShader(gameObject, true);
        }
        else
        {
            Util.SetNormalShader(transform);
        }


        ConfigAchievement confAchieve = ConfigManager.GetConfig<ConfigAchievement>();
        // This line is read only in the fallback branch below.
        ConfigAchievementLine achieveConfig = confAchieve.GetLine(m_achieveData.id);


        ConfigAchievementIcon confIcon = ConfigManager.GetConfig<ConfigAchievementIcon>();
        ConfigAchievementIconLine achieveIconConfig = confIcon.GetLine(m_achieveData.badge);
        // 可能这里不存在， 需要回退
        if (achieveIconConfig != null)
        {
            ExtendFuncHelper.SetSprite(m_imgIcon, ResourceManager.LoadSprite("Achievement", achieveIconConfig.Name));
            m_imgIcon.SetNativeSize();
        }
        else
        {
            // The fallback indexes the dictionary by ModuleTag, so a module with no entry throws
            // KeyNotFoundException. Every team with the same SmallTeamTag and a known badge sets
            // the sprite, so the last match wins. With no match, the previous icon stays.
            List<AchiveTeamTitle> listConfig = AchieveManager.m_dicAchieveTeamTitle[achieveConfig.ModuleTag];
            for (int i = 0; i < listConfig.Count; i++)
            {
                if (listConfig[i].teamId == achieveConfig.SmallTeamTag)
                {
                    ConfigAchievementIconLine achieveIconConfig2 = confIcon.GetLine(listConfig[i].badge);
                    if (achieveIconConfig2 != null)
                    {
                        ExtendFuncHelper.SetSprite(m_imgIcon, ResourceManager.LoadSprite("Achievement", achieveIconConfig2.Name));
                        m_imgIcon.SetNativeSize();
                    }
                }
            }
        }

        // The bubble marks achievements whose reward can still be claimed.
        if (m_achieveData.stat == Achieve_Stat.AS_UN_GET)
        {
            ExtendFuncHelper.TrySetActive(m_bubbleGet, true);
        }
        else
        {
            ExtendFuncHelper.TrySetActive(m_bubbleGet, false);
        }
    }

    protected void OnClickCompletion(GameObject target, PointerEventData eventData)
    {
    }

    protected void OnClickSpecial(GameObject target, PointerEventData eventData)
    {
    }

    /// <summary>
    /// 点击获取
    /// </summary>
    /// <param name="target"></param>
    /// <param name="eventData"></param>
    protected void OnClickGet(GameObject target, PointerEventData eventData)
    {
        // The request goes out only in this state; this method does not change the stat itself.
        if (m_achieveData.stat == Achieve_Stat.AS_UN_GET)
        {
            // 发送领奖
            NetClient.Send(new tos_player_get_achieve_reward { achieve_id = m_achieveData.id });
        }
    }

    protected void OnGMFinishAchievement(GameObject target, PointerEventData eventData)
    {
    }


}
