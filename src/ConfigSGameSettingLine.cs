using System;

/// <summary>
/// Has the tween and position-queue fields of ConfigGameSettingLine and adds AI, jump and camera
/// values. The two types do not share any data.
/// </summary>
[Serializable]
public class ConfigSGameSettingLine
{
    public float SendPosInterval;
    public float TweenTime;
    public float AITweenTime;
    public float TweenSpeedUpFactor;
    public float AITweenSpeedUpFactor;
    public int PosQueueMaxNum;
    public int AIPosQueueMaxNum;
    public int PosQueueNormalNum;
    public float TweenJumpTime;
    public float TweenJumpGroundTime;
    public float TweenFakeJumpSpeed;
    public float OPPosDelayTime;
    public float MoveBackSpeedFactor;
    public int SceneCameraFOV;
    public float DefaultMouseSensitivityX;
    public float DefaultMouseSensitivityY;
    public float WatchDeadCameraHeight;
    public float WatchDeadCameraDis;
    public float WatchDeadCameraFollowKillerTime;
    public float MapIconVisibleRange;
}
