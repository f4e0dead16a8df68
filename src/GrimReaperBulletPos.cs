/*
 * Keeps a marker image on a target's screen position. The image shows while the target is on
 * screen and in front of the camera, the target is active, and the MotionParabola given through
 * SetBulletMotion has m_showPostion set; otherwise it is hidden. The visibility test reads
 * bulletMotion, so SetBulletMotion has to run before an Update reaches that test. ShowDying
 * switches the image directly, and the next Update can override it.
 */
using UnityEngine;
using UnityEngine.UI;

public class GrimReaperBulletPos : CrossWallUIBase {

	private Image m_image;

    MotionParabola bulletMotion;

	public static GrimReaperBulletPos CreateGrimReaperBulletPos(Transform target, Vector3 offset)
	{
		GameObject go = ResourceManager.LoadUI("UI/Head/GrimReaperBulletPos");
        GrimReaperBulletPos ui = ExtendFuncHelper.AddMissingComponent<GrimReaperBulletPos>(go);
		ui.Init (target, offset);
		return ui;
	}

	protected override void Init()
	{
		m_image = m_tran.Find("root/Image").GetComponent<Image>();
	}

    public void SetBulletMotion(MotionParabola moBola)
    {
        bulletMotion = moBola;
    }

	protected override void Update()
	{
        if (GMPanel.singleton != null && !GMPanel.singleton.EnableScriptCrossWallUpdate)
            return;

		if (m_target == null || m_image == null || CameraManager.singleton == null) 
		{
			return;
		}
        float dis = Vector3.Distance(CameraManager.singleton.transform.position, m_target.position + m_offset);

        Vector3 screenPos = CameraManager.singleton.WorldToScreenPoint (m_target.position + m_offset);
		int height = Screen.height;
		int width = Screen.width;
        //-- 屏幕之内 && 弹道显示点  && 子弹存活
        if (screenPos.x >= 0 && screenPos.x <= width && screenPos.y >= 0 &&
			screenPos.y <= height && screenPos.z >= 0 && bulletMotion.m_showPostion 
            && m_target.gameObject.activeSelf) 
		{
			// z is set to 0 before the point is converted through the UI camera.
			screenPos.z = 0;

			Vector3 pos = CameraManager.singleton.WorldToScreenPoint(m_target.position + m_offset);
			pos.z = 0;
			m_tran.position = UIManager.m_uiCamera.ScreenToWorldPoint (pos);

            m_image.gameObject.TrySetActive (true);
		} 
		else 
		{
            m_image.gameObject.TrySetActive (false);
        }
	}

	public void ShowDying(bool show)
	{
        m_image.gameObject.TrySetActive(show);
	}
}
