/*
 * Draws an arrow that points from the main hero toward a target that is off screen. Each frame,
 * Update takes the target's bearing on the ground plane relative to the hero's facing and turns it
 * into a point around the screen centre, kept 100 pixels from the edges. It then rotates the arrow
 * toward the target's projected screen position. The arrow is hidden while the target is rendered,
 * inactive or on screen. CreatePointWallUI loads the prefab, adds this component and calls Init,
 * which puts a GameObjectIsView on the target for the rendering check.
 */
using UnityEngine;

public class GrimReaperBulletPointCrossWall : CrossWallUIBase {

	private GameObject m_arrow_go;

	public float factor = 3500f;

	public float minDis = 6f;

	private Vector3 m_ForwardRight = Vector3.zero;

    private GameObjectIsView m_View; 

	/// <summary>
	/// Static switch shared by every instance; while it is false, each Update hides the arrow and
	/// stops.
	/// </summary>
	public static bool showOccupyPointUI = true;

	public static GrimReaperBulletPointCrossWall CreatePointWallUI(Transform target, Vector3 offset)
	{
        GameObject go = ResourceManager.LoadUI("UI/Head/GrimReaperBulletPointCrossWall");
        GrimReaperBulletPointCrossWall ui = ExtendFuncHelper.AddMissingComponent<GrimReaperBulletPointCrossWall>(go);
		ui.Init (target, offset);
		return ui;
	}
	protected override void Init()
	{
		m_arrow_go = m_tran.Find ("root").gameObject;
	}

	public override void Destory()
	{
		base.Destory ();
	}

	public override void Init (Transform target, Vector3 offset)
	{
		base.Init (target, offset);
        // Update returns early while this view component is unset, because its isRendering flag
        // controls the final hide.
        m_View = m_target.gameObject.AddMissingComponent<GameObjectIsView>();
    }

	protected override void Update()
	{
        if (GMPanel.singleton != null && !GMPanel.singleton.EnableScriptCrossWallUpdate)
            return;

		//占点UI的设置
        if (m_target == null || HeroMain.singleton == null || HeroMain.singleton.modelUnit == null 
            || HeroMain.singleton.modelUnit.transform==null || m_View ==null) 
        {
            return;
        }

        if(!showOccupyPointUI)
        {
            m_arrow_go.TrySetActive(false);
            return;
        }

        bool back = false;

		//旋转箭头
		Vector3 localForward = HeroMain.singleton.modelUnit.transform.forward;
		Vector3 localSelfPos = HeroMain.singleton.modelUnit.transform.position;
		float dis = Vector3.Distance (localSelfPos,m_target.position);
		Vector3 groudOffset = m_target.position - localSelfPos;
		groudOffset.y = 0;
		localForward.y = 0;
		groudOffset.Normalize ();

		// back is true when the target lies at or behind the hero's horizontal facing, that is
		// when the dot product is 0 or less.
		if (Vector3.Dot(groudOffset, localForward) > 0)
		{
			back = false;
		}
		else
		{
			back = true;
		}
		// Angle is unsigned, from 0 to 180. The sign from the cross product makes it signed: a
		// target straight to the hero's right gives Cross(forward, right) pointing up, so the
		// angle is +90 and the point moves right of centre.
		float d1 = Vector3.Angle(localForward, groudOffset);

		Vector2 screenPos = new Vector3 (Screen.width / 2f, Screen.height / 2f);

		d1 *= Vector3.Dot(Vector3.up, Vector3.Cross(localForward, groudOffset)) < 0 ? -1 : 1;

		d1 = Mathf.PI * d1 / 180f;
		// The radius is factor / dis * minDis, so nearer targets push the point further out. With
		// the defaults, a target 42 units away gives 3500 / 42 * 6 = 500 pixels from centre before
		// clamping.
		float sinNum = Mathf.Sin (d1) * factor / dis * minDis;
		float cosNum = Mathf.Cos (d1) * factor / dis * minDis;

		Vector2 targetPos = new Vector2 (sinNum, cosNum);
		Vector3 tPos = targetPos + screenPos;
		// Margin in pixels that keeps the arrow inside the screen edges.
		float maxPixDis = 100;

		if(tPos.x > Screen.width - maxPixDis)
		{
			tPos.x = Screen.width - maxPixDis;
		}
		if(tPos.x <= maxPixDis)
		{
			tPos.x = maxPixDis;
		}
		if(tPos.y > Screen.height - maxPixDis)
		{
			tPos.y = Screen.height - maxPixDis;
		}
		if(tPos.y <= maxPixDis)
		{
			tPos.y = maxPixDis;
		}

		m_tran.position = UIManager.m_uiCamera.ScreenToWorldPoint (tPos);
        /// 获得朝向
        Vector3 tranPos = m_target.position;
        if (back)
        {
            float degreeAngle = Vector3.Angle(HeroMain.singleton.modelUnit.transform.right, (m_target.position - localSelfPos).normalized);
            /// 交换，让其绘制在背后
            Vector3 tempPos = m_target.position;
            m_target.position = tranPos;
            tranPos = tempPos;
        }
		
		// The arrow's heading is the direction from the arrow's own world position to the target's
		// projected screen point, flattened to the z = 0 plane.
		tranPos = CameraManager.singleton.WorldToScreenPoint (tranPos);
		groudOffset = UIManager.m_uiCamera.ScreenToWorldPoint (tranPos) - m_tran.position;
		groudOffset.z = 0;
		groudOffset.Normalize ();

		// Vector3.Angle from up is unsigned, so the x check adds the side. Straight up gives 0 and
		// straight down gives 180.
		float degree = Vector3.Angle (Vector3.up, groudOffset);
		if(groudOffset.x == 0)
		{
			if(groudOffset.y >= 0)
			{
				degree = 0;
			}
			else
			{
				degree = 180;
			}
		}
		else if(groudOffset.x < 0)
		{
			degree *= -1;
		}

        // 最终旋转值
        if (degree > 0)
        {
            degree = 360 - degree;
        }
        else
        {
            degree *= -1;
        }

        /// 背后，反方向显示
        if (back)
        {
            // For targets behind the hero, rotations within 90 of straight up are turned around,
            // e.g. 30 becomes 210. Rotations between 90 and 270 are left as they are.
            if (degree <= 90 || degree >= 270)
            {
                degree += 180;
            }
        }

        m_arrow_go.transform.localEulerAngles =  new Vector3(0, 0, degree);

        /// 判断是否显示，在视线内则隐藏箭头
        bool show = false;
        // show is true only when the target plus offset projects inside the screen rectangle and
        // in front of the camera (z at least 0).
        Vector3 dstPos = CameraManager.singleton.WorldToScreenPoint(m_target.position + m_offset);
        int height = Screen.height;
        int width = Screen.width;
        if (dstPos.x >= 0 && dstPos.x <= width && dstPos.y >= 0 &&
            dstPos.y <= height && dstPos.z >= 0)
        {
            show = true;
        }
        else
        {
            show = false;
        }

        /// 显示条件
        if (m_View.isRendering || !m_target.gameObject.activeSelf)
        {
            m_arrow_go.TrySetActive(false);
            return;
        }

        if (show)
        {
            m_arrow_go.TrySetActive(false);
        }
        else
        {
            m_arrow_go.TrySetActive(true);
        }
	}
}
