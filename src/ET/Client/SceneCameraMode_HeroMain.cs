/*
 * Drives a third-person orbit rig with three layers. The outer camera transform follows
 * m_offsetCameraModelMain's position. A child pivot, lifted by m_playerHeight, carries the pitch.
 * The scene camera sits on the pivot's local −Z axis at a zoom distance that shrinks when solid
 * geometry blocks the view. Init stores the first camera as the shared return parent, and Reset
 * finds or builds the ScenePivot child and reparents the scene camera under it, so Reset must run
 * before InitLookingTransform, LateUpdate or SetPitchOffset use the pivot. Leave hands the scene
 * camera back.
 */
using System;
using System.Collections;
using UnityEngine;

namespace ET.Client
{
	public class SceneCameraMode_HeroMain : global::졟.졟젱
	{
		/// <summary>
		/// Orders RaycastHit values by ascending distance for Array.Sort; each argument must be a
		/// boxed RaycastHit or the cast throws.
		/// </summary>
		public class RayHitComparer : IComparer
		{
			public int Compare(object x, object y)
			{
				return ((RaycastHit)x).distance.CompareTo(((RaycastHit)y).distance);
			}
		}

		/// <summary>
		/// Static, so every instance shares it: the first camera passed to Init becomes the parent
		/// Leave returns the scene camera to.
		/// </summary>
		private static Transform m_reviveCameraTransform;

		private float m_eulerPi;

		private Transform mTranform_Pivot;

		private Vector3 mOriRotation;

		/// <summary>
		/// Current pivot pitch in degrees; starts at 10 and SetPitchOffset keeps it within
		/// m_minPitch..m_maxPitch.
		/// </summary>
		private float mOri_pitch;

		private Transform mTranform_Camera;

		private Ray ray;

		private RaycastHit[] rayHits;

		private RayHitComparer rayHitComparer;

		/// <summary>
		/// desiredZoom is the unobstructed distance Reset derives from m_distance (5 by default);
		/// currentZoom is the smoothed distance actually applied, clamped to at most desiredZoom.
		/// </summary>
		private float desiredZoom;

		private float currentZoom;

		private float zoomVelocity;

		private float m_maxPitch = 75f;

		private float m_minPitch = -75f;

		private float m_playerHeight = 2f;

		/// <summary>
		/// SmoothDamp times in seconds: the shorter one applies while currentZoom exceeds the
		/// target, so the camera pulls in front of an obstacle faster than it eases back out.
		/// </summary>
		public float zoomDampTowards = 0.05f;

		public float zoomDampAway = 0.4f;

		/// <summary>
		/// Radius of the occlusion sphere, and how far in front of the pivot the cast starts.
		/// </summary>
		public float playerMargin = 0.1f;

		private float m_distance = 5f;

		public float nearZoomLimit = 0.5f;

		public int interactiveLayers = MapLayerMask.groundMask;

		public override void Init(Transform camera)
		{
			base.Init(camera);
			if (m_reviveCameraTransform == null)
			{
				m_reviveCameraTransform = camera;
			}

			rayHitComparer = new RayHitComparer();
			m_normalCameraModel = SceneCameraModelType.MAIN;
		}

		public override void InitLookingTransform(Transform camera)
		{
			base.InitLookingTransform(camera);
			if ((bool)camera)
			{
				m_eulerPi = camera.eulerAngles.y;
				mOri_pitch = 10f;
				// The pivot rises m_playerHeight (2) above the rig origin, so the camera orbits
				// that point; yaw and roll come from mOriRotation, which Reset zeroes.
				mTranform_Pivot.localPosition = new Vector3(0f, m_playerHeight, 0f);
				mTranform_Pivot.localRotation = Quaternion.Euler(mOri_pitch, mOriRotation.y, mOriRotation.z);
				m_cameraTransform.localEulerAngles = new Vector3(0f, m_eulerPi, 0f);
			}
		}

		public override void Reset()
		{
			base.Reset();
			// Clearing the followed transform turns updatePivotPosition, updateZoom and
			// SetPitchOffset into no-ops until it is set again.
			m_offsetCameraModelMain = null;
			mOriRotation = new Vector3(0f, 0f, 0f);
			if (!mTranform_Pivot)
			{
				// An existing ScenePivot child is reused before a new one is created, so repeated
				// Resets don't stack pivots.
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

				// With the default m_distance of 5 the camera lands at (0,0,-5), so desiredZoom
				// and currentZoom both start at 5.
				transform.localPosition = new Vector3(0f, 0f, 0f - m_distance);
				transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
				desiredZoom = transform.localPosition.magnitude;
				currentZoom = desiredZoom;
				mTranform_Camera = transform;
			}
		}

		public override void Update()
		{
			base.Update();
			if (!(m_cameraTransform == null))
			{
				updatePivotPosition();
			}
		}

		public override void LateUpdate()
		{
			// Zoom runs in LateUpdate, after Update has moved the rig, so the casts use this
			// frame's pivot position.
			updateZoom();
		}

		public override void Leave()
		{
			base.Leave();
			if (!(CameraManager.singleton == null) && !(CameraManager.singleton.SceneCamera == null))
			{
				Transform transform = CameraManager.singleton.SceneCamera.transform;
				if (transform.parent != m_reviveCameraTransform)
				{
					transform.SetParent(m_reviveCameraTransform);
				}

				transform.localPosition = new Vector3(0f, 0f, 0f);
				transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
			}

			// Snaps the rig to the followed transform's final pose so the next mode starts from
			// there.
			if (m_offsetCameraModelMain != null)
			{
				m_cameraTransform.position = m_offsetCameraModelMain.position;
				m_cameraTransform.eulerAngles = m_offsetCameraModelMain.eulerAngles;
			}
		}

		private void updatePivotPosition()
		{
			if (m_offsetCameraModelMain == null)
			{
				return;
			}

			m_cameraTransform.position = m_offsetCameraModelMain.position;
		}

		private void updateZoom()
		{
			if (m_offsetCameraModelMain == null)
			{
				return;
			}

			float targetZoom = desiredZoom;
			ray.origin = mTranform_Pivot.position + mTranform_Pivot.forward * playerMargin;
			ray.direction = -mTranform_Pivot.forward;
			// Triggers and colliders with an attached Rigidbody are ignored here and in the hit
			// loop, so only other solid colliders on interactiveLayers can block the camera.
			Collider[] colliders = Physics.OverlapSphere(ray.origin, playerMargin, interactiveLayers);
			bool blocked = false;
			for (int i = 0; i < colliders.Length; i++)
			{
				if (!colliders[i].isTrigger && !(colliders[i].attachedRigidbody != null))
				{
					blocked = true;
					break;
				}
			}

			if (blocked)
			{
				ray.origin += mTranform_Pivot.forward * playerMargin;
				// With desiredZoom 5 and margin 0.1, the ray starts 0.2 ahead of the pivot and
				// ends 4.7 behind it, while the sphere's centre travels from 0.1 ahead to 5.0
				// behind.
				rayHits = Physics.RaycastAll(ray, desiredZoom - playerMargin, interactiveLayers);
			}
			else
			{
				rayHits = Physics.SphereCastAll(ray, playerMargin, desiredZoom + playerMargin, interactiveLayers);
			}

			Array.Sort(rayHits, rayHitComparer);
			float nearest = float.PositiveInfinity;
			for (int j = 0; j < rayHits.Length; j++)
			{
				if (rayHits[j].distance < nearest && !rayHits[j].collider.isTrigger && !(rayHits[j].collider.attachedRigidbody != null))
				{
					nearest = rayHits[j].distance;
					// The hit point is moved into pivot space; its negated local z is how far
					// behind the pivot the obstruction lies, e.g. a wall 3 units back gives
					// targetZoom 3.
					targetZoom = 0f - mTranform_Pivot.InverseTransformPoint(rayHits[j].point).z;
				}
			}

			currentZoom = Mathf.SmoothDamp(currentZoom, targetZoom, ref zoomVelocity, currentZoom > targetZoom ? zoomDampTowards : zoomDampAway);
			// Even a wall right behind the pivot leaves the camera nearZoomLimit (0.5) back.
			currentZoom = Mathf.Clamp(currentZoom, nearZoomLimit, desiredZoom);
			mTranform_Camera.localPosition = (-Vector3.forward) * currentZoom;
		}

		public override void SetPitchOffset(float offset, float pitch)
		{
			if (m_offsetCameraModelMain == null)
			{
				return;
			}

			if (offset != 0f || pitch != 0f)
			{
				// Input is subtracted: stored 70 with pitch −10 gives 80, clamped to 75.
				mOri_pitch -= pitch;
				mOri_pitch = Mathf.Clamp(mOri_pitch, m_minPitch, m_maxPitch);
				mTranform_Pivot.localRotation = Quaternion.Euler(mOri_pitch, mOriRotation.y, mOriRotation.z);
				// Yaw turns the outer transform about its own up axis, while pitch stays on the
				// pivot.
				m_cameraTransform.Rotate(Vector3.up, offset);
			}
		}
	}
}
