/*
 * Frames a death scene. UpdateForLogic stores the death record and killer, raises a watch point
 * above the body, places the camera behind it along the body-to-killer direction, and passes the
 * record to the guide-line helper. Each Update then orbits the camera about that point to keep the
 * killer in view. When the killer is the local hero, a 0.5 s DOTween climb above the body runs
 * instead, then starts a camera tween. Guide lines are cleared on Enter and Leave.
 */
using DG.Tweening;
using UnityEngine;

namespace ET.Client
{
	public class SceneCameraMode_HeroPreview : SceneCameraModeBase
	{
		private BattleCore.DeadPlayerData m_wolf;

		private HeroBase m_killer;

		private Vector3 m_cameraTargetPos;

		private Vector3 m_watchTargetPos;

		private Vector3 m_WatchRotaion;

		private bool m_hadCorretRootRotaion;

		private bool m_hadFinishedAni;

		private float m_selfZEuler = -1f;

		public override void Init(Transform camera)
		{
			base.Init(camera);
			m_normalCameraModel = SceneCameraModelType.Foucs;
		}

		public override void Leave()
		{
			base.Leave();
			Singleton<SceneGuideLineHelper>.Instance.Clear();
		}

		public override void Enter()
		{
			base.Enter();
			Singleton<SceneGuideLineHelper>.Instance.Clear();
		}

		public void SetFixedCameraTransform(Vector3 position, Vector3 eulerAngles)
		{
			m_cameraTransform.position = position;
			m_cameraTransform.eulerAngles = eulerAngles;
		}

		public override void Update()
		{
			base.Update();
			// No orbit without a live killer model, nor for kills by the local hero, whose view
			// comes from the tween.
			if (m_killer == null || m_killer.heroData == null || m_killer.modelUnit == null || m_wolf.killer.isHeroMain)
			{
				return;
			}
			Vector3 dirWatchTarget = m_killer.position - m_watchTargetPos;
			dirWatchTarget = VectorHelper.NormalizeXZ(dirWatchTarget);
			Vector3 dirOriginal = m_watchTargetPos - m_cameraTransform.position;
			// The camera swings about the watch point by the XZ angle between its view direction
			// and the direction to the killer; the sign of the cross product's y picks the turn
			// direction.
			float deltaAngle = VectorHelper.AngleXZ(dirOriginal, dirWatchTarget);
			if (deltaAngle >= 0f)
			{
				deltaAngle = Vector3.Cross(dirOriginal, dirWatchTarget).y >= 0f ? deltaAngle : -deltaAngle;
				m_cameraTransform.RotateAround(m_watchTargetPos, Vector3.up, deltaAngle);
				float height = SGlobalConfig.gameSetting.WatchDeadCameraDis;
				// The orbit radius is WatchDeadCameraDis unless ground, an invisible wall or a
				// hero model lies closer behind the watch point; then it stops 0.3 short, never
				// below 0, e.g. a hit at 2.0 gives 1.7.
				if (Physics.Raycast(m_watchTargetPos, -dirWatchTarget, out var hitInfo, height,
						MapLayerMask.groundMask | MapLayerMask.invisibleWallMask | MapLayerMask.heroModelMask))
				{
					height = hitInfo.distance - 0.3f;
					height = height < 0f ? 0f : height;
				}

				m_cameraTransform.position = m_watchTargetPos - dirWatchTarget * height;
			}

			m_cameraTransform.LookAt(m_killer.modelUnit.position);
		}

		public void UpdateForLogic(BattleCore.DeadPlayerData wolf)
		{
			if (HeroMain.singleton == null || HeroMain.singleton.modelUnit.transform == null)
			{
				return;
			}

			m_killer = wolf.killer;
			m_wolf = wolf;
			Vector3 heroPos = wolf.pos;
			Vector3 dir;
			// A killer position of exactly zero falls back to the victim's facing.
			if (wolf.killerPos == Vector3.zero)
			{
				dir = wolf.face;
			}
			else
			{
				dir = wolf.killerPos - heroPos;
				dir = VectorHelper.NormalizeXZ(dir);
			}

			m_cameraTransform.forward = dir;
			float distance2Ground = SGlobalConfig.gameSetting.WatchDeadCameraHeight;
			// Lifts the watch point by WatchDeadCameraHeight, or to 0.3 below ground overhead if
			// closer, e.g. ground 1.5 above gives 1.2.
			if (Physics.Raycast(heroPos, Vector3.up, out var hitInfo, distance2Ground, MapLayerMask.groundMask))
			{
				distance2Ground = hitInfo.distance - 0.3f;
				distance2Ground = distance2Ground <= 0f ? 0f : distance2Ground;
			}

			Vector3 watchTargetPos = heroPos + Vector3.up * distance2Ground;
			float watchDis = SGlobalConfig.gameSetting.WatchDeadCameraDis;
			// Only ground shortens this first distance; Update's orbit also checks invisible walls
			// and hero models.
			if (Physics.Raycast(watchTargetPos, -dir, out var hitInfo2, watchDis, MapLayerMask.groundMask))
			{
				watchDis = hitInfo2.distance - 0.3f;
				watchDis = watchDis <= 0f ? 0f : watchDis;
			}

			m_watchTargetPos = watchTargetPos;
			m_WatchRotaion = watchTargetPos;
			m_cameraTargetPos = watchTargetPos - dir * watchDis;
			Singleton<SceneGuideLineHelper>.Instance.UpdateForLogic(wolf);
			Singleton<SceneGuideLineHelper>.Instance.SetFinishCallBack(null);
			m_cameraTransform.position = m_cameraTargetPos;
			m_cameraTransform.LookAt(m_watchTargetPos);
			// Overrides the framing above: the camera starts at the body and rises 10 units in 0.5
			// s.
			if (m_wolf.killer != null && m_wolf.killer.isHeroMain)
			{
				m_cameraTransform.LookAt(m_wolf.pos);
				m_cameraTransform.position = m_wolf.pos;
				m_cameraTransform.DOMove(m_wolf.pos + Vector3.up * 10f, 0.5f).OnComplete(OnCompleteDeadWatchAni);
			}
		}

		private void OnCompleteDeadWatchAni()
		{
			m_cameraTransform.LookAt(m_wolf.pos);
			CameraManager.singleton.cameraCtrl.CameraTween(2, 1f);
		}
	}
}
