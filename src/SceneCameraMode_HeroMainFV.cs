using UnityEngine;

/// <summary>
/// First-person camera: the root takes the pose of the hero's camera target every frame.
/// </summary>
public class SceneCameraMode_HeroMainFV : SceneCameraModeBase
{
	public override void Init(Transform camera)
	{
		base.Init(camera);
		m_normalCameraModel = SceneCameraModelType.BATTLE;
	}

	public override void Update()
	{
		base.Update();
		if (m_offsetCameraModelMain == null)
		{
			return;
		}
		m_cameraTransform.position = m_offsetCameraModelMain.position;
		m_cameraTransform.rotation = m_offsetCameraModelMain.rotation;
	}
}
