/*
 * Every full second of its swing, explodes a bullet from one configured line at the hero's centre.
 * For the main hero, casting in first person switches the model to third person and plays a jump
 * start. When the skill ends, OnEndBuff shows the weapon again and, after 0.3 seconds, switches
 * back to first person: for a living main hero, with gravity restored as well, or for a hero being
 * watched in first-person camera mode. Any pot effect is then stopped.
 */
using UnityEngine;

public class PotShotSkill : SkillBase
{
    public static int m_bulletId = 403;
    private float m_fireSpeedTimer;
    private ConfigBulletLine m_bulletLine;
    private SBulletManager m_bulletMgr;
    private HeroModelUnitMainReaper m_heroModelMain;
    private SEffect m_effPot;
    public override void Init(int skillID, HeroBase hero, TDSSKillInfo info)
    {
        base.Init(skillID, hero, info);

        m_bulletLine = SGlobalConfig.bullet.GetLine(m_bulletId);
        m_bulletMgr = new SBulletManager();
        m_bulletMgr.Init(m_hero);
        // m_heroModelMain stays null for every hero that isn't the main hero.
        if (m_hero.isHeroMain)
            m_heroModelMain = heroModelUnit as HeroModelUnitMainReaper;
    }

    public override void CastSkill(int[] target = null, CDict param = null)
    {
        base.CastSkill(target, param);
        if (m_hero.isFV)
        {
            m_heroModelMain.SwitchTV();
            m_heroModelMain.heroModelTv.PlayAction("jumpStart", null, false);
            m_heroModelMain.SetFvCamActive(false);
        }
    }

    void OnBeginBuff()
    {
        if (m_heroMain != null)
        {
            if (m_heroModelMain != null)
            {
                if (m_heroModelMain.heroModelTv == null)
                    return;
                else if (!m_heroModelMain.heroModelTv.isLoaded)
                {
                    // Defers itself until the third-person model has loaded, then runs again
                    // through the callback.
                    m_heroModelMain.heroModelTv.AddLoadResCallBack(OnBeginBuff);
                    return;
                }
            }
            string strAni = SkillInfo.SkillAction;
            m_heroMain.weaponMgr.StopAni();
            m_heroModelMain.SwitchTV();
            m_heroModelMain.gravity.SetGravity(0);
            m_heroModelMain.heroModelTv.PlayAction("jumpStart", null, false);
            m_heroModelMain.SetFvCamActive(false);
        }
        else
        {
            // Other heroes switch to third person only when seen in first person, either
            // themselves or through the watch camera.
            if (m_hero != null && m_hero.modelUnit != null && m_hero.modelUnit.modelLoaded)
            {
                if (m_hero.isFV || (WatchManager.singleton.watchHero == m_hero && CameraManager.singleton.cameraCtrl.curMode is SceneCameraMode_HeroMainFV))
                {
                    (m_hero as HeroOther).weaponMgr.StopAni();
                    (m_hero as HeroOther).SwitchTV();
                }
                if (SkillInfo.SkillAction.Length > 0)
                    m_hero.modelUnit.aniCtrl.PlayAni(SkillInfo.SkillAction);
            }
        }
    }

    void OnEndBuff()
    {
        if (m_heroMain != null)
        {
            if (m_heroModelMain != null && 
                m_heroModelMain.heroModelTv != null && 
                m_heroModelMain.heroModelTv.isLoaded)
            {
                // A dead main hero keeps its current view, and restoring is skipped.
                if (!m_heroMain.heroData.alive)
                    return;
                m_hero.weaponMgr.curWeapon.modelUnitMgr.SetActive(true);
                m_heroModelMain.heroModelTv.Visible = true;
                // Switching back to first person and restoring gravity wait 0.3 seconds after the
                // weapon and model are shown again.
                TimerManager.SetTimeOut(0.3f, delegate()
                {
                    m_heroModelMain.SwitchFVDelay();
                    m_heroModelMain.gravity.SetGravity(m_hero.heroCfg.Gravity);
                });
            }
        }
        else
        {
            if (m_hero != null && m_hero.modelUnit != null)
            {
                if (WatchManager.singleton.watchHero == m_hero && CameraManager.singleton.cameraCtrl.curMode is SceneCameraMode_HeroMainFV)
                {
                    m_hero.weaponMgr.curWeapon.modelUnitMgr.SetActive(true);
                    TimerManager.SetTimeOut(0.3f, delegate()
                    {
                        (m_hero as HeroOther).SwitchFV();
                    });
                }
            }
        }
        // Runs in every branch, including when the view restore was skipped.
        if (m_effPot != null)
            m_effPot.Stop();
    }

    protected override void OnBeginSwing()
    {
        base.OnBeginSwing();
        m_fireSpeedTimer = 0f;
    }
    protected override void UpdateSwing()
    {
        base.UpdateSwing();
        m_fireSpeedTimer += Time.deltaTime;
        // One explosion per full second; the remainder carries over, so a 1.3 s frame fires once
        // and leaves 0.3 s.
        if (m_fireSpeedTimer >= 1f)
        {
            m_fireSpeedTimer -= 1f;
            SBulletBase bullet = m_bulletMgr.GetBullet(m_bulletLine);
            bullet.SkillExplode(m_hero.centerPos, Vector3.zero);
        }

    }

    protected override void OnEnded()
    {
        base.OnEnded();
        OnEndBuff();
    }
}
