/*
 * Chat icon over a target that stays up for a set time. Show loads a sprite from the "Battle2"
 * set, resets the elapsed time, stores the duration and sets Visible. Update adds up frame time,
 * and once the duration is reached it hides the image and clears Visible. After that, updates stop
 * until Show is called again. While running, the icon follows the target's screen point only when
 * the point is on screen and the hero is set and alive.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeadChat : CrossWallUIBase {

    /// <summary>
    /// 重写是否显示接口
    /// </summary>
    private bool visible = true;

    /// <summary>
    /// 图标
    /// </summary>
    private Image m_image;

    /// <summary>
    /// 显示时长
    /// </summary>
    private float m_duration = 2;

    /// <summary>
    /// 已显示时长
    /// </summary>
    private float m_showedDuration;

    public static HeadChat CreateCossWallUI(Transform target,Vector3 offset)
	{
		GameObject go = ResourceManager.LoadUI ("UI/Head/headChat");
        HeadChat ui = ExtendFuncHelper.AddMissingComponent<HeadChat>(go);
		ui.Init (target, offset);
		return ui;
	}

	protected override void Init()
	{
		m_image = m_tran.Find("root/Image").GetComponent<Image>();
		m_lastHitTime = Time.timeSinceLevelLoad;
	}

	protected override void Update()
	{
        if (GMPanel.singleton != null && !GMPanel.singleton.EnableScriptCrossWallUpdate)
            return;

		// Returning early on !Visible also stops the elapsed time from building up while the icon
		// is hidden.
		if (m_target == null || m_image == null || CameraManager.singleton == null || !Visible) 
		{
			return;
		}

        m_showedDuration += Time.deltaTime;
        // With the default duration of 2 at 60 frames a second, the icon hides after about 120
        // frames.
        if (m_showedDuration >= m_duration)
        {
            m_image.gameObject.TrySetActive(false);
            Visible = false;
            return;
        }

		Vector3 screenPos = CameraManager.singleton.WorldToScreenPoint (m_target.position + m_offset);
		int height = Screen.height;
		int width = Screen.width;
		if (screenPos.x >= 0 && screenPos.x <= width && screenPos.y >= 0 &&
			screenPos.y <= height && screenPos.z >= 0 && m_hero!=null && m_hero.heroData.alive) 
		{
            Vector3 pos = CameraManager.singleton.WorldToScreenPoint(m_target.position + m_offset);
			pos.z = 0;
			m_tran.position = UIManager.m_uiCamera.ScreenToWorldPoint (pos);
            m_image.gameObject.TrySetActive(true);
		} 
		else 
		{
            m_image.gameObject.TrySetActive(false);
        }
	}

    /// <summary>
    /// 是否显示
    /// </summary>
    public bool Visible
    {
        get { return visible; }
        set {
            visible = value;

            // Setting false hides the image at once. Setting true leaves the image as it is until
            // the next Update places and shows it.
            if(!visible && m_image != null)
                m_image.gameObject.TrySetActive(false);
        }
    }

    /// <summary>
    /// 显示icon
    /// </summary>
    public void Show(string icon, float duration)
    {
        m_showedDuration = 0;
        m_duration = duration;

        m_image.SetSprite(ResourceManager.LoadSprite("Battle2", icon));
        // SetNativeSize lets each icon keep its own pixel size instead of the previous sprite's.
        m_image.SetNativeSize();
        Visible = true;
    }
}
