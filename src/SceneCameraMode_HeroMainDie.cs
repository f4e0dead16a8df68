/*
 * Battle-mode camera that watches a death. UpdateForLogic records the death data and killer, lifts
 * a watch point above the body, sets the camera behind it facing along the body-to-killer
 * direction, logs that position and hands the record to the guide-line helper. Update keeps the
 * killer framed by orbiting about the watch point. If the local hero was the killer, a 0.5 s
 * DOTween climb above the body runs instead, ending in a camera tween. Guide lines are cleared on
 * Enter and Leave.
 */
using DG.Tweening;
using ET.Client;
using UnityEngine;

public class SceneCameraMode_HeroMainDie : SceneCameraModeBase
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
		m_normalCameraModel = SceneCameraModelType.BATTLE;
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

	/// <summary>
	/// Sets an absolute world pose; the next Update overwrites it while a killer is tracked.
	/// </summary>
	public void SetFixedCameraTransform(Vector3 position, Vector3 eulerAngles)
	{
		m_cameraTransform.position = position;
		m_cameraTransform.eulerAngles = eulerAngles;
	}

	public override void Update()
	{
		base.Update();
		// Returns before any movement when the killer or its model is gone, or when the local hero
		// is the killer.
		if (m_killer == null || m_killer.heroData == null || m_killer.modelUnit == null || m_wolf.killer.isHeroMain)
		{
			return;
		}
		Vector3 dirWatchTarget = m_killer.position - m_watchTargetPos;
		dirWatchTarget = VectorHelper.NormalizeXZ(dirWatchTarget);
		Vector3 dirOriginal = m_watchTargetPos - m_cameraTransform.position;
		// A negative AngleXZ result skips the orbit and repositioning, leaving only the LookAt
		// below.
		float deltaAngle = VectorHelper.AngleXZ(dirOriginal, dirWatchTarget);
		if (deltaAngle >= 0f)
		{
			deltaAngle = ((!(Vector3.Cross(dirOriginal, dirWatchTarget).y >= 0f)) ? (0f - deltaAngle) : deltaAngle);
			m_cameraTransform.RotateAround(m_watchTargetPos, Vector3.up, deltaAngle);
			float height = SGlobalConfig.gameSetting.WatchDeadCameraDis;
			// Stops 0.3 in front of ground, invisible walls or hero models behind the watch point,
			// never below 0, so the camera stays on their near side.
			if (Physics.Raycast(m_watchTargetPos, -dirWatchTarget, out var hitInfo, height, MapLayerMask.groundMask | MapLayerMask.invisibleWallMask | MapLayerMask.heroModelMask))
			{
				height = hitInfo.distance - 0.3f;
				height = ((!(height < 0f)) ? height : 0f);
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
		// The watch point rises by WatchDeadCameraHeight, or to 0.3 under ground overhead, e.g.
		// ground 1.5 up gives 1.2.
		if (Physics.Raycast(heroPos, Vector3.up, out var hitInfo, distance2Ground, MapLayerMask.groundMask))
		{
			distance2Ground = hitInfo.distance - 0.3f;
			distance2Ground = ((!(distance2Ground <= 0f)) ? distance2Ground : 0f);
		}
		Vector3 watchTargetPos = heroPos + Vector3.up * distance2Ground;
		float watchDis = SGlobalConfig.gameSetting.WatchDeadCameraDis;
		// Only ground shortens this initial distance; Update's orbit also tests invisible walls
		// and hero models.
		if (Physics.Raycast(watchTargetPos, -dir, out var hitInfo2, watchDis, MapLayerMask.groundMask))
		{
			watchDis = hitInfo2.distance - 0.3f;
			watchDis = ((!(watchDis <= 0f)) ? watchDis : 0f);
		}
		m_watchTargetPos = watchTargetPos;
		m_WatchRotaion = watchTargetPos;
		m_cameraTargetPos = watchTargetPos - dir * watchDis;
		Singleton<SceneGuideLineHelper>.Instance.UpdateForLogic(wolf);
		Singleton<SceneGuideLineHelper>.Instance.SetFinishCallBack(null);
		Logger.Log("m_cameraTargetPos x={0},y={1},z={2}", m_cameraTargetPos.x, m_cameraTargetPos.y, m_cameraTargetPos.z);
		m_cameraTransform.position = m_cameraTargetPos;
		m_cameraTransform.LookAt(m_watchTargetPos);
		if (wolf.isShowModel)
		{
		}
		// Local-hero kills replace the framing above: the camera starts on the body and climbs 10
		// units in 0.5 s.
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
		// Runs as the DOMove completion, so the body is re-aimed only after the climb ends.
		CameraManager.singleton.cameraCtrl.CameraTween(2, 1f);
	}
}
