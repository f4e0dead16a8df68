/*
 * On the local main hero, fires a timed series of fan-shaped volleys during the swing and reports
 * each volley to the server; other clients replay the volleys they receive. OnBeginSwing sends an
 * attack message with a fresh missile index and resets the timer. UpdateSwing then fires one
 * volley each time the next delay from m_fireSpeedRate elapses, and the final volley uses the
 * larger line count and the second bullet line. Fire directions fan sideways across the camera
 * ray.
 */
using UnityEngine;
using System;
using System.Globalization;

public class MountsShotSkill : SkillBase
{
    public static int m_bulletId = 403;
    public static int m_bulletId2 = 404;
    private string m_fireStr = "0.3_0.3_0.5";    // 开火相对时间速率
    private float m_fireAngleInterval = 0.08f;    // 火力间隔角度，单位：弧度
    private int m_fireLineNum = 6;               // 火花线数量
    private int m_fireLineNum2 = 8;               // 第二次火花线数量
    private float m_fireAngleInterval2 = 0.08f;    // 火力间隔角度，单位：弧度
    private float m_fireSpeedTimer;
    private ConfigBulletLine m_bulletLine;
    private ConfigBulletLine m_bulletLine2;
    private SBulletManager m_bulletMgr;
    private HeroModelUnitMainReaper m_heroModelMain;
    /// <summary>
    /// Static, so it is parsed once, by the first Init. An entry that fails to parse is logged and
    /// stays 0, so that volley gets no extra delay.
    /// </summary>
    private static float[] m_fireSpeedRate;  // 开火的速率
    private int m_fireCount;
    private SEffect m_effPot;
    private int m_missleIndex;
    public override void Init(int skillID, HeroBase hero, TDSSKillInfo info)
    {
        base.Init(skillID, hero, info);

        m_bulletLine = SGlobalConfig.bullet.GetLine(m_bulletId);
        m_bulletLine2 = SGlobalConfig.bullet.GetLine(m_bulletId2);
        m_bulletMgr = new SBulletManager();
        m_bulletMgr.Init(m_hero);
        if (m_fireSpeedRate == null)
        {
            // The default "0.3_0.3_0.5" yields three delays, so three volleys fire at about 0.3 s,
            // 0.6 s and 1.1 s into the swing.
            string[] strs = m_fireStr.Split('_');
            m_fireSpeedRate = new float[strs.Length];
            float temp;
            for (int i = 0; i < strs.Length; i++)
            {
                if (float.TryParse(strs[i], NumberStyles.Float, CultureInfo.InvariantCulture, out temp))
                {
                    m_fireSpeedRate[i] = temp;
                }
                else
                {
                    Logger.Error("MountsShotSkill float parse error! m_fireStr=" + m_fireStr);
                }
            }
        }
    }

    public override void CastSkill(int[] target = null, CDict param = null)
    {
        base.CastSkill(target, param);
        // Resetting the count on each cast lets every cast fire the full series.
        m_fireCount = 0;
    }

    protected override void OnBeginSwing()
    {
        base.OnBeginSwing();
        m_fireSpeedTimer = 0f;
        if (m_hero.isHeroMain)
        {
            // This index is kept and given to every bullet this skill fires until the next swing.
            m_missleIndex = SBulletBase.GetMissleIndex();
            tos_fight_atk pro = new tos_fight_atk();
            pro.firePose = Skillid;
            pro.fireDir = Vector3.zero;
            pro.index = m_missleIndex;
            pro.bullet_id = m_bulletId;
            pro.action = 0;
            pro.time = Time.realtimeSinceStartup - BattleDataCenter.singleton.StartClientTime;
            pro.type = 1; // 1是技能
            NetClient.Send(pro);
        }
    }
    protected override void UpdateSwing()
    {
        base.UpdateSwing();
        m_fireSpeedTimer += Time.deltaTime;
        // At most one volley fires per frame; leftover time carries over through the subtraction
        // instead of firing twice in one frame.
        if (m_hero.isHeroMain && m_fireCount < m_fireSpeedRate.Length && m_fireSpeedTimer >= m_fireSpeedRate[m_fireCount])
        {
            m_fireSpeedTimer -= m_fireSpeedRate[m_fireCount];
            // Only the last delay fires the wide volley: with three delays, counts 0 and 1 are
            // narrow and count 2 is wide.
            MPUseBullet(m_fireCount == m_fireSpeedRate.Length - 1);
            m_fireCount++;
            m_hero.modelUnit.aniCtrl.PlayAni("fire1", -1, 0f);
        }
    }
    public void MPUseBullet(bool isTow)
    {
        if (released || m_hero.released || !m_hero.heroData.alive)
            return;

        Vector3 startPos = GetMissleFirePos();
        int missileCount = m_fireLineNum;
        // The narrow volleys fire m_bulletLine and the wide one m_bulletLine2; remote replay
        // always uses m_bulletLine.
        if (isTow)
            missileCount = m_fireLineNum2;
        p_multi_atk_info[] infos = new p_multi_atk_info[missileCount];
        for (int i = 0; i < missileCount; i++)
        {
            FireDirParam firePram = GetFireDir(startPos, i, isTow);
            infos[i] = new p_multi_atk_info() { fromPos = startPos, fireDir = firePram.fireDir };
            SBulletManager.BulletFireParam bParam = new SBulletManager.BulletFireParam() { firePos = startPos, fireDir = firePram.fireDir, missleIndex = m_missleIndex, skillId = m_skillid };
            SBulletBase bullet;
            if (isTow)
            {
                bullet = m_bulletMgr.GetBullet(m_bulletLine2);
            }
            else
            {
                bullet = m_bulletMgr.GetBullet(m_bulletLine);
            }
            bullet.Fire(bParam);
        }
        // One message carries every line's start and direction, so other clients can replay the
        // whole volley.
        tos_fight_multi_atk atk = new tos_fight_multi_atk();
        atk.list = infos;
        atk.skill_id = Skillid;
        NetClient.Send(atk);
    }
    internal override void OnFightMultiAtk(toc_fight_multi_atk atk)
    {
        // The fire animation plays once per received volley, not once per line.
        for (int i = 0; i < atk.list.Length; i++)
        {
            OPUseBullet(atk.list[i].fromPos, atk.list[i].fireDir);
        }
        m_hero.modelUnit.aniCtrl.PlayAni("fire1", -1, 0f);
    }
    public void OPUseBullet(Vector3 startPos, Vector3 dir)
    {
        if (released || m_hero.released || !m_hero.heroData.alive)
            return;

        SBulletManager.BulletFireParam bParam = new SBulletManager.BulletFireParam() { firePos = startPos, fireDir = dir, missleIndex = m_missleIndex, skillId = Skillid };
        SBulletBase bullet = m_bulletMgr.GetBullet(m_bulletLine);
        bullet.Fire(bParam);
    }

    protected FireDirParam GetFireDir(Vector3 startPos, int index, bool isTow)
    {
        FireDirParam param = new FireDirParam();
        Ray ray = CameraManager.singleton.ray;
        param.rayHit = false;
        param.hitPos = CameraManager.singleton.positionSlot + CameraManager.singleton.forwardCamera * 200f;

        // 计算每一支火花的发射角度
        float m_fireAngleInterval = this.m_fireAngleInterval;
        if (isTow)
            m_fireAngleInterval = this.m_fireAngleInterval2;
        // Lines spread around index 2.5 in steps of the interval. With 0.08, index 0 gives -0.2
        // rad and index 5 gives 0.2 rad; in the eight-line volley, index 7 gives 0.36 rad.
        float xielv = m_fireAngleInterval * (index * 2 - 5) / 2f;
        float m_tanAngle = Mathf.Tan(xielv);

        // Horizontal vector perpendicular to the camera ray. Adding it scaled by the tangent turns
        // the direction sideways by that angle, and the result is left unnormalized.
        Vector3 forward = new Vector3(ray.direction.z, 0, -ray.direction.x);
        forward.Normalize();
        param.fireDir = ray.direction + forward * m_tanAngle;
        return param;
    }
    protected Vector3 GetMissleFirePos()
    {
        EUnitViewMode viewMode = m_hero.modelUnit.viewMode;
        Vector3 m_startPos;
        Transform slot = null;
        // Uses the weapon slot named by the first GunFireSlot entry, falling back to the hero
        // centre when there is no entry or the slot isn't found.
        if (m_bulletLine.GunFireSlot.Length > 0)
        {
            slot = m_hero.weaponMgr.curWeapon.modelUnitMgr.GetSlot(m_bulletLine.GunFireSlot[0]);
        }
        if (slot == null)
        {
            m_startPos = m_hero.centerPos;
        }
        else
        {
            m_startPos = slot.position;
        }

        // In first-person view, the point seen through fvCamera is replaced by the scene camera's
        // world point at the same screen position.
        if (viewMode == EUnitViewMode.FV)
        {
            Vector3 screenPos = m_hero.fvCamera.WorldToScreenPoint(m_startPos);
            m_startPos = CameraManager.singleton.ScreenToWorldPoint(screenPos);
        }
        return m_startPos;
    }
    protected override void OnEnded()
    {
        base.OnEnded();
    }
}
