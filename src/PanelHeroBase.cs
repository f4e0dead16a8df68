/*
 * Draws assist-aim markers on the HUD. Each frame, Update places one icon over the local hero's
 * assist-selected enemy and another over the assist-selected friend, each only when its aim object
 * exists. Init finds both icons under the panel, and showing or hiding the panel hides both. The
 * last selected targets are kept so the icon animation restarts when the target changes.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

class PanelHeroBase : BasePanel
{
	HeroBase m_lastSelectEnemy = null;
	HeroBase m_lastSelectFriend = null;

	GameObject m_goTargetEnemy;//目标图标
	GameObject m_goTargetFriend;//目标图标
    public PanelHeroBase()
    {
        SetPanelPrefabPath("heroBase");
    }

    public override void Init()
    {
		m_goTargetEnemy = m_tran.Find("imgTargetEnemy").gameObject;
		m_goTargetFriend = m_tran.Find("imgTargetFriend").gameObject;
    }
    public override void InitEvent()
    {
        
    }
    public override void OnShow()
    {
		m_goTargetEnemy.TrySetActive(false);
		m_goTargetFriend.TrySetActive(false);
    }

    public override void OnHide()
    {
		m_goTargetEnemy.TrySetActive(false);
		m_goTargetFriend.TrySetActive(false);
    }
    public override void OnBack()
    {
    }
    public override void OnDestroy()
    {
		
    }

	public override void Update()
	{
		HeroMain heroMain = HeroMain.singleton;
		if (!IsInited() || null == heroMain || null == CameraManager.singleton)
		{
			return;
		}
		if (null != heroMain.cha_eins)
		{
			if (null != heroMain.AssistSelectEnemy)
			{
				float showAssistAimBeginTime = heroMain.cha_eins.showAssistAimBeginTime;
				// A positive showAssistAimBeginTime delays the icon until that level time; once
				// reached, it is set to -1 so later frames skip the check. Returning here also
				// skips the friend icon for this frame.
				if (showAssistAimBeginTime > 0f && Time.timeSinceLevelLoad < showAssistAimBeginTime)
				{
					return;
				}
				if (showAssistAimBeginTime > 0f)
				{
					heroMain.cha_eins.showAssistAimBeginTime = -1f;
				}
				/*******************
				 * 计算图标位置：确定是敌人身上的点，优先用它
				 *判断它在屏幕外还是屏幕内*/
				Vector3 posToScreen = CameraManager.singleton.WorldToScreenPoint(heroMain.AssistSelectEnemy.centerPos);
				int iScreenHeight = Screen.height;
				int iScreenWidth = Screen.width;
				// The target counts as visible only inside the screen rectangle and in front of
				// the camera (z >= 0). z is then zeroed before conversion to UI world space.
				if (posToScreen.x >= 0 && posToScreen.x <= iScreenWidth
					&& posToScreen.y >= 0 && posToScreen.y <= iScreenHeight
					&& posToScreen.z >= 0)
				{
					posToScreen.z = 0;
					m_goTargetEnemy.transform.position = UIManager.m_uiCamera.ScreenToWorldPoint(posToScreen);
					m_goTargetEnemy.TrySetActive(true);
					// A new target restarts the icon animation from the start.
					if (m_lastSelectEnemy != heroMain.AssistSelectEnemy)
					{
						m_goTargetEnemy.GetComponent<Animation>().Play(PlayMode.StopAll);
					}
					m_lastSelectEnemy = heroMain.AssistSelectEnemy;

					// While isValid holds, getValue sets the icon's x and y scale and start is
					// then called.
					if (heroMain.cha_eins.isValid())
					{
						float fSale = heroMain.cha_eins.getValue();
						m_goTargetEnemy.GetComponent<RectTransform>().localScale = new Vector3(fSale, fSale, 1.0f);
						heroMain.cha_eins.start();
					}
				}
				else
				{
					m_goTargetEnemy.TrySetActive(false);
				}
			}
			else
			{
				m_goTargetEnemy.TrySetActive(false);
			}
		}
		if (null != heroMain.cha_electric)
		{
			// A missing friend or friend model hides the icon and ends the update.
			if (null == heroMain.AssistSelectFriend || null == heroMain.AssistSelectFriend.modelUnit)
			{
				m_goTargetFriend.TrySetActive(false);
				return;
			}
			// The friend icon uses the same delay, on-screen test, animation restart and scaling
			// as the enemy icon, driven by cha_electric.
			float showAssistAimBeginTime = heroMain.cha_electric.showAssistAimBeginTime;
			if (showAssistAimBeginTime > 0f && Time.timeSinceLevelLoad < showAssistAimBeginTime)
			{
				return;
			}
			if (showAssistAimBeginTime > 0f)
			{
				heroMain.cha_electric.showAssistAimBeginTime = -1f;
			}
			/*******************
			 * 计算图标位置：确定是队友身上的点，优先用它
			 *判断它在屏幕外还是屏幕内*/
			Vector3 posToScreen = CameraManager.singleton.WorldToScreenPoint(heroMain.AssistSelectFriend.centerPos);
			int iScreenHeight = Screen.height;
			int iScreenWidth = Screen.width;
			if (posToScreen.x >= 0 && posToScreen.x <= iScreenWidth
				&& posToScreen.y >= 0 && posToScreen.y <= iScreenHeight
				&& posToScreen.z >= 0)
			{
				posToScreen.z = 0;
				m_goTargetFriend.transform.position = UIManager.m_uiCamera.ScreenToWorldPoint(posToScreen);
				m_goTargetFriend.TrySetActive(true);
				if (m_lastSelectFriend != heroMain.AssistSelectFriend)
				{
					m_goTargetFriend.GetComponent<Animation>().Play(PlayMode.StopAll);
				}
				m_lastSelectFriend = heroMain.AssistSelectFriend;
				if (heroMain.cha_electric.isValid())
				{
					float fSale = heroMain.cha_electric.getValue();
					m_goTargetFriend.GetComponent<RectTransform>().localScale = new Vector3(fSale, fSale, 1.0f);
					heroMain.cha_electric.start();
				}
			}
			else
			{
				m_goTargetFriend.TrySetActive(false);
			}
		}
	}
}
