/*
 * A MonoBehaviour that draws a weapon line from a follow target toward an aim direction and
 * updates it every frame until maxAliveTime has passed since the last Show. Show sets the end
 * point, which fixes the line's length. Update then re-aims the line from the current start point
 * while keeping that length, stretches the object along Z to match, and reports the end point
 * through PositionUpdate. On expiry, the object is deactivated, PositionUpdate receives false and
 * StopCallBack runs.
 */
using System;
using UnityEngine;

namespace 졶
{
	internal class WeaponLine : MonoBehaviour
	{
		public Transform followTarget;

		public WeaponUnit weapon;

		public Func<Ray> GetRay;

		public Action<Vector3, bool> PositionUpdate;

		/// <summary>
		/// Parsed with the invariant culture, so the configured value needs a decimal point
		/// regardless of system locale.
		/// </summary>
		public float maxAliveTime = float.Parse(ConfigMisc.GetValue("zarya_weapon_line_alive_time"), System.Globalization.CultureInfo.InvariantCulture);

		public float m_currentWidth = 1f;

		private LineRenderer m_lineRenderer;

		private float m_startTime;

		private bool m_isShowing;

		private Vector3 m_offset = new Vector3(0f, 13f, 0.01f);

		private GameObject m_headObject;

		private GameObject m_tailObject;

		private Vector3[] m_points = new Vector3[2];

		private Transform m_slotBack;

		private Ray m_ray;

		public Action StopCallBack;

		/// <summary>
		/// Without an explicit target, the parent is followed. A helper transform is created one
		/// unit behind the origin in the parent's space; in the non-FV branch of Update, the line
		/// points from it through the target.
		/// </summary>
		private void Start()
		{
			if (followTarget == null)
			{
				followTarget = base.transform.parent;
			}
			m_startTime = Time.timeSinceLevelLoad;
			GameObject gameObject = new GameObject();
			gameObject.name = "m_slot_back";
			m_slotBack = gameObject.transform;
			m_slotBack.SetParent(base.transform.parent);
			m_slotBack.localPosition = new Vector3(0f, 0f, -1f);
			m_ray = default(Ray);
		}

		private void Update()
		{
			if (followTarget && followTarget.gameObject.activeInHierarchy)
			{
				Vector3 vector;
				// When isFV is set, the target position is taken to screen space through fvCamera
				// and back to world space, and the line aims at the point 16 units along the ray
				// from GetRay.
				if (weapon.졪().isFV)
				{
					Vector3 screenPos = weapon.졪().fvCamera.WorldToScreenPoint(followTarget.position);
					m_points[0] = global::졟.졟졟.singleton.ScreenToWorldPoint(screenPos);
					Ray ray = GetRay();
					Vector3 aimPoint = ray.origin + ray.direction * 16f;
					vector = aimPoint - m_points[0];
					vector.Normalize();
				}
				else
				{
					m_points[0] = followTarget.position;
					vector = m_points[0] - m_slotBack.position;
					vector.Normalize();
				}
				// The previous end point's distance from the new start is kept as the length. The
				// Z scale assumes a 30-unit mesh, so a length of 60 gives a Z scale of 2.
				m_points[1] = m_points[0] + vector * Vector3.Magnitude(m_points[1] - m_points[0]);
				base.transform.position = m_points[0];
				float zScale = Vector3.Magnitude(m_points[1] - m_points[0]) / 30f;
				base.transform.localScale = new Vector3(base.transform.localScale.x, base.transform.localScale.y, zScale);
				base.transform.LookAt(m_points[1]);
				if (PositionUpdate != null)
				{
					PositionUpdate(m_points[1], true);
				}
			}
			// Deactivating the object stops Update, so these notifications fire once per Show.
			if (Time.timeSinceLevelLoad - m_startTime > maxAliveTime)
			{
				ExtendFuncHelper.TrySetActive(base.gameObject, false);
				m_isShowing = false;
				if (PositionUpdate != null)
				{
					PositionUpdate(m_points[1], false);
				}
				if (StopCallBack != null)
				{
					StopCallBack();
				}
			}
		}

		/// <summary>
		/// Resetting m_startTime restarts the lifetime, and the target passed here sets the line's
		/// length for later frames.
		/// </summary>
		public void Show(Vector3 target)
		{
			m_points[1] = target;
			m_startTime = Time.timeSinceLevelLoad;
			if (m_lineRenderer != null)
			{
				Update();
			}
			ExtendFuncHelper.TrySetActive(base.gameObject, true);
			m_isShowing = true;
		}

		public void SetWidth(float width)
		{
			width = 1f;
			if (m_currentWidth != width)
			{
				m_currentWidth = width;
				base.transform.localScale = new Vector3(width, width, base.transform.localScale.z);
				if (m_lineRenderer != null)
				{
					m_lineRenderer.SetWidth(width, width);
				}
			}
		}

		public bool IsShowing()
		{
			return m_isShowing;
		}
	}
}
