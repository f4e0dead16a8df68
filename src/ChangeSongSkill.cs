/*
 * Skill that keeps a hero in one of two song modes, tracked by isHpSong, and shows the matching
 * effects. Init subscribes four events named by a numeric prefix followed by the hero id. Their
 * handlers release the previous effect instance and spawn new ones at the feet, at ground level
 * and above the body. For the main hero, CastSkill listens on "SkillChangeLingyinSongSign" until
 * OnEnded. The received skill id picks the mode, plays a switch effect and sound at the hand, and
 * dispatches "ui_show_hpsign".
 */
using UnityEngine;


public class ChangeSongSkill : SkillBase
{
    Transform leftFoot;
    Transform rightFoot;
    SEffectTimeout instLeftFootHit;
    SEffectTimeout instRightFootHit;

    SEffectTimeout hitSong;
    SEffectTimeout hitSongExplode;

    Transform handPt;
    SEffectTimeout hpSongQieHuan;

    /// <summary>
    /// Set for the main hero by OnClientChangeSign, and for other heroes by the self handlers only
    /// when the id argument equals the hero's own id.
    /// </summary>
    bool isHpSong = false;

    const string LINGYIN_HIT_HPSONG = "lingyin_jiaxue_lv";
    const string LINGYIN_HIT_MPSONG = "lingyin_jiasu_lan";

    const string LINGYIN_HIT_HPSONG_SELF = "lingyin_qiege_jiaxue_ziji";
    const string LINGYIN_HIT_MPSONG_SELF = "lingyin_qiege_jiasu_ziji";

    const string LINGYIN_JIAODI_LV = "lingyin_jiaodi_lv";
    const string LINGYIN_JIAODI_LAN = "lingyin_jiaodi_lan";

    public override void Init(int skillID, HeroBase hero, TDSSKillInfo info)
    {
        base.Init(skillID, hero, info);
        if (m_hero.isHeroMain)
        {
            isHpSong = false;
        }

        // The event name is the prefix followed by the id as text, so hero 12 listens on
        // "80004512".
        GameDispatcher.AddEventListener<int>("800045" + m_hero.id, CSPiPi_SelfHP);
        GameDispatcher.AddEventListener<int>("800046" + m_hero.id, Cspipi_HP);
        GameDispatcher.AddEventListener<int>("800047" + m_hero.id, CSPiPi_SelfMP);
        GameDispatcher.AddEventListener<int>("800048" + m_hero.id, Cspipi_MP);
    }
    public override void MPUseSkill(float[] pos, int[] target_ids)
    {
        base.MPUseSkill(pos, target_ids);
    }

    public override void OPUseSkill(float[] pos, int[] target_ids)
    {
        base.OPUseSkill(pos, target_ids);
    }


    /// <summary>
    /// Must run after OnClientChangeSign has updated isHpSong, because the sound and effect are
    /// chosen from it. The finger bone is looked up once and then cached.
    /// </summary>
    void SetHandPoint()
    {
        if (m_hero == null || m_hero.modelUnit == null)
            return;
        if (m_hero.modelUnit.transform == null)
            return;
        if (this.handPt == null)
            this.handPt = m_hero.modelUnit.transform.Find("Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Neck/Bip001 L Clavicle/Bip001 L UpperArm/Bip001 L Forearm/Bip001 L Hand/Bip001 L Finger1/Bip001 L Finger11");

        if (m_hero is HeroMain)
        {
            string changeEffect;
            if (isHpSong)
            {
                PlaySkillSound("lingyin/Shift_jiaxue");
                changeEffect = "lingyin_qiehuan_lv";
            }
            else
            {
                PlaySkillSound("lingyin/Shift_jiasu");
                changeEffect = "lingyin_qiehuan_lan";
            }

            this.hpSongQieHuan = SEffectManager.singleton.GetEffect<SEffectTimeout>(changeEffect);
            this.hpSongQieHuan.Init(handPt, Vector3.zero, Space.Self, SGameSetting.LAYER_VALUE_DEFAULT, 1, "");
            this.hpSongQieHuan.Play();
        }
    }

    /**
     * 加生命值
     */
    void Cspipi_HP(int a)
    {
        // Runs the self handler first, then places the self-named effect over the body.
        this.CSPiPi_SelfHP(a);
        this.Cspipi_HP(LINGYIN_HIT_HPSONG_SELF);
    }

    /// <summary>
    /// The previous instance is released before the model check, so it is removed even when no
    /// model is loaded. The offset is 0.7 of the model height, so a height of 2 gives y 1.4. The
    /// effect lives for TimeCD.
    /// </summary>
    void Cspipi_HP(string woundSong)
    {
        if (this.hitSong != null)
            this.hitSong.Release();

        if (m_hero.modelUnit == null) return;
        Vector3 offset = new Vector3(0, m_hero.modelUnit.height * 0.7f, 0);
        this.hitSong = SEffectManager.singleton.GetEffect<SEffectTimeout>(woundSong);
        this.hitSong.Init(m_hero.modelUnit.transform, offset, Space.Self, SGameSetting.LAYER_VALUE_DEFAULT, this.TimeCD, "");
        this.hitSong.Play();
    }

    void CSPiPi_SelfHP(int a)
    {
        // Only non-main heroes change mode here, and only when the id matches their own.
        if (!this.m_hero.isHeroMain && a == m_hero.id)
        {
            isHpSong = true;
        }
        if (this.hitSong != null)
        {
            this.hitSong.Release();
        }
        this.ExHitSongExplode(LINGYIN_HIT_HPSONG, Quaternion.Euler(270, 0, 0));
        this.cs_bianxing_lan(LINGYIN_JIAODI_LV);
    }

    /// <summary>
    /// Ground effect for non-main heroes, lasting 60*60 = 3600; each call replaces the previous
    /// one.
    /// </summary>
    void cs_bianxing_lan(string woundSong)
    {
        if (!m_hero.isHeroMain && m_hero.modelUnit != null)
        {
            if (hitSongExplode != null)
            {
                hitSongExplode.Release();
            }
            hitSongExplode = SEffectManager.singleton.GetEffect<SEffectTimeout>(woundSong);
            hitSongExplode.Init(m_hero.modelUnit.transform, Vector3.zero, Space.Self, SGameSetting.LAYER_VALUE_DEFAULT, 60 * 60, "");
            hitSongExplode.Play();
        }
    }

    void ExHitSongExplode(string woundSong, Quaternion rotation)
    {
        if (!m_hero.isHeroMain && m_hero.modelUnit != null)
        {
            // Both foot bones are looked up together, and only while leftFoot is still null.
            if (leftFoot == null && m_hero.modelUnit.transform != null)
            {
                leftFoot = m_hero.modelUnit.transform.Find("Bip01/Bip01 L Thigh/Bip01 L Calf/Bip01 L Foot");
                rightFoot = m_hero.modelUnit.transform.Find("Bip01/Bip01 R Thigh/Bip01 R Calf/Bip01 R Foot");
            }
            if (this.instLeftFootHit != null)
            {
                this.instLeftFootHit.Release();
            }
            if (this.instRightFootHit != null)
            {
                this.instRightFootHit.Release();
            }
            this.instLeftFootHit = SEffectManager.singleton.GetEffect<SEffectTimeout>(woundSong);
            // Both feet use the same effect name and the 270-degree X rotation passed in by the
            // caller.
            this.instLeftFootHit.Init(leftFoot, Vector3.zero, rotation, Space.Self, SGameSetting.LAYER_VALUE_DEFAULT, 60 * 60);
            this.instLeftFootHit.Play();
            this.instRightFootHit = SEffectManager.singleton.GetEffect<SEffectTimeout>(woundSong);
            this.instRightFootHit.Init(rightFoot, Vector3.zero, rotation, Space.Self, SGameSetting.LAYER_VALUE_DEFAULT, 60 * 60);
            this.instRightFootHit.Play();
        }
    }

    void Cspipi_MP(int a)
    {
        // The MP version mirrors the HP handler: self handler first, then the MP self effect over
        // the body.
        CSPiPi_SelfMP(a);
        this.Cspipi_HP(LINGYIN_HIT_MPSONG_SELF);
    }


    void CSPiPi_SelfMP(int enemyId)
    {
        if (!m_hero.isHeroMain && enemyId == m_hero.id)
        {
            isHpSong = false;
        }
        if (this.hitSong != null)
        {
            this.hitSong.Release();
        }
        this.ExHitSongExplode(LINGYIN_HIT_MPSONG, Quaternion.Euler(270, 0, 0));
        this.cs_bianxing_lan(LINGYIN_JIAODI_LAN);
    }

    /// <summary>
    /// Exposes the current mode as last set by any of the handlers.
    /// </summary>
    public bool IsHpSong()
    {
        return this.isHpSong;
    }

    public override void CastSkill(int[] target = null, CDict param = null)
    {
        base.CastSkill(target, param);

        // The listener exists only from cast until OnEnded, and only for the main hero.
        if (m_hero != null && m_hero is HeroMain)
        {
            GameDispatcher.AddEventListener<int>("SkillChangeLingyinSongSign", OnClientChangeSign);
        }
    }

    protected override void OnEnded()
    {
        base.OnEnded();

        if (m_hero != null && m_hero is HeroMain)
        {
            GameDispatcher.RemoveEventListener<int>("SkillChangeLingyinSongSign", OnClientChangeSign);
        }
    }


    private void OnClientChangeSign(int skillId)
    {
        if (m_hero != null && m_hero is HeroMain)
        {
            // Ids 5 and 6 select HP and ids 7 and 8 select MP. Any other id keeps the mode but
            // still plays the switch effect and dispatches the UI sign.
            if (skillId == 5 || skillId == 6)
            {
                isHpSong = true;
            }

            if (skillId == 7 || skillId == 8)
            {
                isHpSong = false;
            }
            this.SetHandPoint();

            GameDispatcher.Dispatch<bool>("ui_show_hpsign", isHpSong);

        }
    }
}
