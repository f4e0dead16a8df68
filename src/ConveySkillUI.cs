/*
 * Shows a skill icon in a loaded UI prefab placed under the base panel. The icon name may be set
 * before or after the prefab loads, and whichever comes second applies the sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConveySkillUI : SkillUIBase
{
    Image m_icon;
    string m_strIcon;
    protected override void OnLoadedUIPrefab(GameObject uiGO)
    {
        base.OnLoadedUIPrefab(uiGO);
        // A UI released while its prefab was still loading skips all setup here.
        if (m_released)
            return;
        m_icon = m_uiGO.transform.Find("skillIcon").GetComponent<Image>();
        if (!string.IsNullOrEmpty(m_strIcon))
            ExtendFuncHelper.SetSprite(m_icon, ResourceManager.LoadSprite("SkillIcon", m_strIcon));
        m_uiGO.transform.SetParent(m_basePanel.transform, false);
        ExtendFuncHelper.ResetLocal(m_uiGO.transform);
        Show(m_show);
    }
    /// <summary>
    /// 技能图标
    /// </summary>
    public string SkillIcon
    {
        set
        {
            m_strIcon = value;
            if (m_icon != null)
                ExtendFuncHelper.SetSprite(m_icon, ResourceManager.LoadSprite("SkillIcon", m_strIcon));
        }
    }
}
