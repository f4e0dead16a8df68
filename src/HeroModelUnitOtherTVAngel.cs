/*
 * Third-person model unit variant that installs HeroModelUnitCtrlOtherAngel, disables turn
 * tracking and can point the current camera mode at its scene camera target.
 */
using UnityEngine;

public class HeroModelUnitOtherTVAngel : HeroModelUnitOtherTV
{
    /// <summary>
    /// Left empty, so yaw changes produce no turn triggers or horizAngle updates.
    /// </summary>
    protected override void UpdateHorizAngle()
    {
    }

    protected override void InitCtrl()
    {
        m_heroCtrl = new HeroModelUnitCtrlOtherAngel();
        m_heroCtrl.Init(hero, this);
    }

    public void AttachSceneCameraShieldOpen()
    {
        sceneCameraTarget.localPosition = hero.heroCfg.SceneCameraPos;
        sceneCameraTarget.localEulerAngles = Vector3.zero;
        CameraManager.singleton.cameraCtrl.curMode.SetTarget(sceneCameraTarget);
    }
    
    public override void ClearState()
    {
        base.ClearState();
        
        if (m_heroCtrl != null)
        {
            m_heroCtrl.ClearState();
        }
    }
}
