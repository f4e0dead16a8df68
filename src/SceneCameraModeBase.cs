using UnityEngine;

/// <summary>
/// Base of the scene camera modes: holds the camera root the mode moves and the model transform
/// it follows; the modes override the steps their controller calls.
/// </summary>
public class SceneCameraModeBase : 졟.졟젭
{
    protected Transform m_cameraTransform;

    protected Transform m_offsetCameraModelMain;

    protected SceneCameraModelType m_normalCameraModel;

    public SceneCameraModelType normalCameraModel { get { return m_normalCameraModel; } }

    public virtual void Init(Transform camera)
    {
        m_cameraTransform = camera;
    }

    /// <summary>
    /// Places the camera root where the given camera stands, so a mode starts from the last view.
    /// </summary>
    public virtual void InitLookingTransform(Transform camera)
    {
        if (camera != null && m_cameraTransform != null && camera != m_cameraTransform)
        {
            m_cameraTransform.position = camera.position;
            m_cameraTransform.rotation = camera.rotation;
        }
    }

    /// <summary>
    /// The model transform the camera follows.
    /// </summary>
    public virtual void SetTarget(Transform target)
    {
        m_offsetCameraModelMain = target;
    }

    public void SetPCamPoint(Transform target) { SetTarget(target); }

    public void AddCameraTarget(Transform target) { SetTarget(target); }

    public void SwitchPositioner(Transform target) { SetTarget(target); }

    public void 졟(Transform target) { SetTarget(target); }

    public Transform GetCurTargetTransform() { return m_offsetCameraModelMain; }

    public string GetModeName() { return GetType().Name; }

    /// <summary>The main and revive cameras look from behind the hero (TV); the others from its eyes.</summary>
    public CameraTypes getModeType()
    {
        return m_normalCameraModel == SceneCameraModelType.MAIN || m_normalCameraModel == SceneCameraModelType.Revive ? CameraTypes.TV : CameraTypes.FV;
    }

    /// <summary>Lets go of the target.</summary>
    public virtual void Release()
    {
        m_offsetCameraModelMain = null;
    }

    public virtual void Reset()
    {
    }

    public virtual void Enter()
    {
    }

    public virtual void Leave()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void LateUpdate()
    {
    }

    public virtual void SetPitchOffset(float offset, float pitch)
    {
    }
}
