/*
 * Drives the animations of another player's Genji seen in third view. Turning in place, jumping,
 * reaching the jump apex and landing each set animator triggers, using the variant with suffix "2"
 * when the hero's sword bool is set. ToThirdCameraSwich places the scene camera target from config
 * and hands it to the current camera mode. HeroOtherGenji.Climb calls it after switching the
 * camera mode.
 */
using UnityEngine;

class HeroModelUnitOtherGenji : HeroModelUnitOtherTV
{
    protected override void UpdateHorizAngle()
    {
        // Turn animations play only when the hero is standing still.
        if (m_lastIsMove)
        {
            return;
        }
        // The difference is wrapped into -180 to 180. A last yaw of 350 and a current yaw of 10
        // give 20, not -340, so horizAngle becomes 0.5 - 20/90*0.5 = 0.389.
        float deltaAngle = transform.eulerAngles.y - m_lastHorizAngle;
        if (deltaAngle > 180)
        {
            deltaAngle -= 360;
        }
        else if (deltaAngle < -180)
        {
            deltaAngle += 360;
        }
        bool isholdingsword = false;
        if (m_hero != null && m_hero.modelUnit != null)
        {
            isholdingsword = m_hero.modelUnit.aniCtrl.GetBool("sword");
        }
        // A turn of 90 degrees or more plays a full turn trigger, takes the current yaw as the new
        // reference and recentres horizAngle at 0.5.
        if (deltaAngle >= 90)
        {
            aniCtrl.SetTrigger("turnRight" + (isholdingsword ? "2" : ""));
            m_lastHorizAngle = transform.eulerAngles.y;
            aniCtrl.SetFloat("horizAngle", 0.5f);
        }
        else if (deltaAngle <= -90)
        {
            aniCtrl.SetTrigger("turnLeft" + (isholdingsword ? "2" : ""));
            m_lastHorizAngle = transform.eulerAngles.y;
            aniCtrl.SetFloat("horizAngle", 0.5f);
        }
        else
        {
            aniCtrl.SetFloat("horizAngle", 0.5f - deltaAngle / 90 * 0.5f);
        }
    }

    public override void Jump()
    {
        status.jump = true;
        bool isholdingsword = false;
        if (m_hero != null && m_hero.modelUnit != null)
        {
            isholdingsword = m_hero.modelUnit.aniCtrl.GetBool("sword");
        }
        // The double jump always uses the dart animation, whatever the sword state.
        if (moveState == MoveActionState.DoubleJump)
        {
            status.doubleJump = true;
            aniCtrl.SetTrigger("dart_jump2");
        }
        else
        {
            aniCtrl.SetTrigger("jumpStart" + (isholdingsword ? "2" : ""));
        }
        heroCtrl.Jump();
        m_lastIsJump = true;
        aniCtrl.SetFloat("horizAngle", 0.5f);
        m_lastHorizAngle = transform.eulerAngles.y;
    }

    public override void JumpFinished()
    {
        bool isholdingsword = false;
        if (m_hero != null && m_hero.modelUnit != null)
        {
            isholdingsword = m_hero.modelUnit.aniCtrl.GetBool("sword");
        }
        // The landing trigger plays only if a jump had started, but the jump state is cleared in
        // every case.
        if (status.jump)
        {
            aniCtrl.SetTrigger("jumpHuanchong" + (isholdingsword ? "2" : ""));
        }
        if (hero.heroCfg.HasWing)
        {
            aniCtrl.SetBool("fly", false);
        }
        status.jump = false;
        status.doubleJump = false;
        moveState = MoveActionState.None;
        m_lastIsJump = false;
    }

    public override void JumpAtTopPoint()
    {
        bool isholdingsword = false;
        if (m_hero != null && m_hero.modelUnit != null)
        {
            isholdingsword = m_hero.modelUnit.aniCtrl.GetBool("sword");
        }
        if (!m_hero.heroCfg.HasWing)
        {
            aniCtrl.SetTrigger("jumpEnd" + (isholdingsword ? "2" : ""));
        }
    }

    public void ToThirdCameraSwich()
    {

        sceneCameraTarget.localPosition = hero.heroCfg.SceneCameraPos;
        sceneCameraTarget.localEulerAngles = Vector3.zero;
        CameraManager.singleton.cameraCtrl.curMode.SwitchPositioner(sceneCameraTarget);
    }
}
