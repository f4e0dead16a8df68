/*
 * Revive-state orbit rig. Reset finds or creates a ScenePivot child under the camera transform and
 * parks the scene camera m_distance behind it. Update copies the followed transform's position and
 * angles onto the rig, then recomputes occlusion zoom in the same frame. Zoom runs even when
 * nothing is followed, so Reset must have found the scene camera first. Subclasses change
 * m_distance before calling base.Reset, and UnInttRevicveCamear collapses the zoom toward the
 * pivot.
 */
using System;
using System.Collections;
using ET.Client;
using UnityEngine;

public class SceneCameraMode_HeroMainRevive : SceneCameraModeBase
{
	public class RayHitComparer : IComparer
	{
		public int Compare(object x, object y)
		{
			return ((RaycastHit)x).distance.CompareTo(((RaycastHit)y).distance);
		}
	}

	public const float zoomDampTowards = 0.1f;

	public const float zoomDampAway = 0.15f;

	/// <summary>
	/// Static and shared across instances: the first camera given to Init is kept.
	/// </summary>
	private static Transform m_reviveCameraTransform;

	private float m_eulerPi;

	private Transform mTranform_Pivot;

	private Vector3 m_offsetRotation;

	private float m_revive_pitch;

	private Transform mTranform_Camera;

	private Ray ray;

	private RaycastHit[] rayHits;

	private RayHitComparer rayHitComparer;

	private float m_maxPitch = 75f;

	private float m_minPitch = -75f;

	private float m_playerHeight = 2f;

	public float playerMargin = 0.1f;

	/// <summary>
	/// Protected so subclasses can set the starting distance before calling base.Reset.
	/// </summary>
	protected float m_distance = 5f;

	public float nearZoomLimit = 0.5f;

	public int interactiveLayers = MapLayerMask.groundMask;

	private float currentZoom;

	private float desiredZoom;

	private float zoomVelocity;

	public override void Init(Transform camera)
	{
		base.Init(camera);
		if (m_reviveCameraTransform == null)
		{
			m_reviveCameraTransform = camera;
		}
		rayHitComparer = new RayHitComparer();
		m_normalCameraModel = SceneCameraModelType.Revive;
	}

	public override void InitLookingTransform(Transform camera)
	{
		base.InitLookingTransform(camera);
		if ((bool)camera)
		{
			m_eulerPi = camera.eulerAngles.y;
			m_revive_pitch = 10f;
			mTranform_Pivot.localPosition = new Vector3(0f, m_playerHeight, 0f);
			// Pitch starts at 10 degrees on a pivot raised m_playerHeight (2) above the rig
			// origin.
			mTranform_Pivot.localRotation = Quaternion.Euler(m_revive_pitch, m_offsetRotation.y, m_offsetRotation.z);
			m_cameraTransform.localEulerAngles = new Vector3(0f, m_eulerPi, 0f);
		}
	}

	public override void Reset()
	{
		base.Reset();
		// Clearing the followed transform stops uodateCameraPivot copying a pose until it is set
		// again.
		m_offsetCameraModelMain = null;
		m_offsetRotation = new Vector3(0f, 0f, 0f);
		if (!mTranform_Pivot)
		{
			mTranform_Pivot = m_cameraTransform.Find("ScenePivot");
			if (!mTranform_Pivot)
			{
				mTranform_Pivot = new GameObject("ScenePivot").transform;
				mTranform_Pivot.SetParent(m_cameraTransform);
			}
		}
		if (!(CameraManager.singleton == null) && !(CameraManager.singleton.SceneCamera == null))
		{
			Transform transform = CameraManager.singleton.SceneCamera.transform;
			if (transform.parent != mTranform_Pivot)
			{
				transform.SetParent(mTranform_Pivot);
			}
			// With m_distance 5 the camera sits at (0,0,-5), so both zoom values start at 5.
			transform.localPosition = new Vector3(0f, 0f, 0f - m_distance);
			transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
			currentZoom = transform.localPosition.magnitude;
			desiredZoom = currentZoom;
			mTranform_Camera = transform;
		}
	}

	/// <summary>
	/// Reset is the only reader of m_distance, so changing Distance takes effect only at the next
	/// Reset.
	/// </summary>
	public float Distance
	{
		get
		{
			return m_distance;
		}
		set
		{
			m_distance = value;
		}
	}

	public override void Update()
	{
		base.Update();
		if (!(m_cameraTransform == null))
		{
			// The pose is copied first so updatePos casts from this frame's pivot.
			uodateCameraPivot();
			updatePos();
		}
	}

	protected void uodateCameraPivot()
	{
		if (!(m_offsetCameraModelMain == null))
		{
			m_cameraTransform.position = m_offsetCameraModelMain.position;
			m_cameraTransform.eulerAngles = m_offsetCameraModelMain.eulerAngles;
		}
	}

	protected void updatePos()
	{
		float targetZoom = desiredZoom;
		ray.origin = mTranform_Pivot.position + mTranform_Pivot.forward * playerMargin;
		ray.direction = -mTranform_Pivot.forward;
		bool startOverlaps = false;
		// Triggers and colliders with an attached Rigidbody are ignored here and in the hit loop;
		// only other solid colliders on interactiveLayers block the camera.
		Collider[] array = Physics.OverlapSphere(ray.origin, playerMargin, interactiveLayers);
		for (int i = 0; i < array.Length; i++)
		{
			if (!array[i].isTrigger && !(array[i].attachedRigidbody != null))
			{
				startOverlaps = true;
				break;
			}
		}
		if (startOverlaps)
		{
			ray.origin += mTranform_Pivot.forward * playerMargin;
			// With desiredZoom 5 and margin 0.1, this ray runs from 0.2 ahead of the pivot to 4.7
			// behind it; the sphere's centre instead travels from 0.1 ahead to 5.0 behind.
			rayHits = Physics.RaycastAll(ray, desiredZoom - playerMargin, interactiveLayers);
		}
		else
		{
			rayHits = Physics.SphereCastAll(ray, playerMargin, desiredZoom + playerMargin, interactiveLayers);
		}
		Array.Sort(rayHits, rayHitComparer);
		float nearestDist = float.PositiveInfinity;
		for (int j = 0; j < rayHits.Length; j++)
		{
			if (rayHits[j].distance < nearestDist && !rayHits[j].collider.isTrigger && !(rayHits[j].collider.attachedRigidbody != null))
			{
				nearestDist = rayHits[j].distance;
				// The hit point in pivot space gives the blocking depth, e.g. a wall 3 units
				// behind the pivot yields targetZoom 3.
				targetZoom = 0f - mTranform_Pivot.InverseTransformPoint(rayHits[j].point).z;
			}
		}
		// Moving outward uses 0.1 s and is clamped to nearZoomLimit..desiredZoom; moving inward
		// uses 0.15 s with no clamp, so the camera can come nearer than nearZoomLimit.
		if (currentZoom < targetZoom)
		{
			currentZoom = Mathf.SmoothDamp(currentZoom, targetZoom, ref zoomVelocity, 0.1f);
			currentZoom = Mathf.Clamp(currentZoom, nearZoomLimit, desiredZoom);
		}
		else
		{
			currentZoom = Mathf.SmoothDamp(currentZoom, targetZoom, ref zoomVelocity, 0.15f);
		}
		mTranform_Camera.localPosition = (-Vector3.forward) * currentZoom;
	}

	public void UnInttRevicveCamear()
	{
		// Zeroing desiredZoom makes 0 the target; one smoothing step runs now, and later Updates
		// keep pulling the camera toward the pivot until Reset restores desiredZoom.
		desiredZoom = 0f;
		updatePos();
	}
}
