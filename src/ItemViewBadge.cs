/*
 * List item showing a badge icon. OnSetData looks up the data's badge in the achievement icon
 * config and loads the sprite of that name from the Achievement set. When no line matches, the
 * image keeps its previous sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemViewBadge : ItemRender
{
    //data
    private ViewBadgeData m_badgeData;

    //icon
    Image m_imgBadge;

	public override void Awake()
	{
        //find

        m_imgBadge = transform.FindChild("icon").GetComponent<Image>();
	}

    protected override void OnSetData(object data)
    {
        m_badgeData = data as ViewBadgeData;

        ConfigAchievementIcon confAchieveIcon = ConfigManager.GetConfig<ConfigAchievementIcon>();
        ConfigAchievementIconLine line = confAchieveIcon.GetLine(m_badgeData.badge);

        //icon
        if (line != null)
        {
            ExtendFuncHelper.SetSprite(m_imgBadge, ResourceManager.LoadSprite("Achievement", line.Name));
            m_imgBadge.SetNativeSize();
        }
    }

}
