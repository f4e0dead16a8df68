/*
 * List item that shows an achievement badge. Awake finds the "badge" image, and OnSetData loads
 * the sprite named by the data's badge from the Achievement set and sizes the image to it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemAchieveBadge : ItemRender
{
    //data
    private AchieveBadge m_badgeData;

    Image m_imgBadge;

	public override void Awake()
	{
        //find
        m_imgBadge = transform.Find("badge").GetComponent<Image>();
	}
	
    protected override void OnSetData(object data)
    {
        m_badgeData = data as AchieveBadge;

        ExtendFuncHelper.SetSprite(m_imgBadge, ResourceManager.LoadSprite("Achievement", m_badgeData.badge));
        m_imgBadge.SetNativeSize();
    }

}
