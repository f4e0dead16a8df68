/*
 * Camera mode tagged Other that locks the rig to m_offsetCameraModelMain every frame, copying
 * world position and rotation.
 */
using UnityEngine;

namespace ET.Client
{
    public class SceneCameraMode_TrajectoryView: SceneCameraModeBase
    {
        public override void Init(Transform camera)
        {
            base.Init(camera);
            m_normalCameraModel = SceneCameraModelType.Other;
        }
        
        public override void Update()
        {
            base.Update();
            // Without a source transform the rig keeps its last pose.
            if (m_offsetCameraModelMain == null)
            {
                return;
            }
            m_cameraTransform.position = m_offsetCameraModelMain.position;
            m_cameraTransform.rotation = m_offsetCameraModelMain.rotation;
        }
    }
}
