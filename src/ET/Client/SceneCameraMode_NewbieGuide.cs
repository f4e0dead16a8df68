/*
 * Camera mode tagged NewbieGuide that copies position and rotation from m_offsetCameraModelMain
 * onto the rig each frame, skipping frames where it is null.
 */
using UnityEngine;

namespace ET.Client
{
	public class SceneCameraMode_NewbieGuide : SceneCameraModeBase
	{
		public override void Init(Transform camera)
		{
			base.Init(camera);
			m_normalCameraModel = SceneCameraModelType.NewbieGuide;
		}

		public override void Update()
		{
			base.Update();
			if (m_offsetCameraModelMain != null)
			{
				m_cameraTransform.position = m_offsetCameraModelMain.position;
				m_cameraTransform.rotation = m_offsetCameraModelMain.rotation;
			}
		}
	}
}
