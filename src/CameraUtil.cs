/*
 * Lowers a camera's far clip plane to a limit. The limit is either a given value or the fog end
 * distance, and the main camera is used by default.
 */
using UnityEngine;

public class CameraUtil
{
    /// <summary>
    /// 根据主摄像机雾距离，限制摄像机farClipPanel
    /// </summary>
    public static bool LimitMainCameraFarClipPanelToFogEnd()
    {
        return RenderSettings.fog && RenderSettings.fogEndDistance > 0 && LimitFarClipPanel(Camera.main, RenderSettings.fogEndDistance);
    }
    public static bool LimitMainCameraFarClipPanel(float val)
    {
        return LimitFarClipPanel(Camera.main, val);
    }
    public static bool LimitFarClipPanel(Camera cam, float val)
    {
        // Only ever lowers the plane. A far plane of 1000 with a limit of 300 becomes 300 and
        // returns true. A far plane of 200 is left as it is and returns false, as does a missing
        // camera.
        if (cam != null && cam.farClipPlane > val)
        {
            cam.farClipPlane = val;
            return true;
        }
        return false;
    }
}
