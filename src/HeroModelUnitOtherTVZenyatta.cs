/*
 * Third-view model unit for another player's Zenyatta that resets its scene camera target and
 * points the current camera mode at it.
 */
using UnityEngine;

class HeroModelUnitOtherTVZenyatta : HeroModelUnitOtherTV
{
    public void SetCameraOtherPos()
    {
        sceneCameraTarget.localPosition = hero.heroCfg.SceneCameraPos;
        sceneCameraTarget.localEulerAngles = Vector3.zero;
        CameraManager.singleton.cameraCtrl.curMode.AddCameraTarget(sceneCameraTarget);
    }
}
