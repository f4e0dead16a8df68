/*
 * A sniper unit that draws tracer effects and uploads hits the same way as the rifle, but ignores
 * held fire. PlayBulletFire throttles tracers by BulletEffectFrequency and stretches one effect
 * from the start point given by 졶(viewMode) to the target. On an attack notice, NoticeHit calls 졶
 * with "mat_effect_gun" once per Shrapnel count, aimed at the notified fireDir.
 */
using System.Collections.Generic;
using UnityEngine;

internal class WeaponUnitAnaSniper : WeaponUnitGun
{
    /// <summary>
    /// Sequence sent as firePose; after 999 it wraps to 0.
    /// </summary>
    protected int 젥졌;
    public override void EffectMuzzleFlash()
    {
        if (졫() == null)
        {
            return;
        }
        if (!string.IsNullOrEmpty(졫().Model))
        {
            string effectName = SEffectManager.GetEffectName(졫().Model, 졪().isEnemy);
            SEffectTimeout effect = SEffectManager.singleton.GetEffect<SEffectTimeout>(effectName);
            effect.Init(global::졶.젻.젮졌.졫(), 젠젮.position, Space.World, global::졶.젎.젭젝, 1f, "");
            effect.Stop(false);
            SEffectManager.singleton.Reclaim(effect);
        }
    }
    /// <summary>
    /// Held fire does nothing for this unit.
    /// </summary>
    protected override void OnMouseContinuous()
    {
    }
    protected override void PlayBulletFire(Vector3 target, EUnitViewMode viewMode)
    {
        if (ExtendFuncHelper.IsNullOrEmpty(졫().Model))
        {
            return;
        }
        // Tracer throttle: with frequency 3, the counter reaches 1 and 2 without drawing, draws at
        // 3 and resets to 0. A frequency of 0 or less draws every shot.
        this.졗졍++;
        if (졫().BulletEffectFrequency > 0 && this.졗졍 < 졫().BulletEffectFrequency)
        {
            return;
        }
        this.졗졍 = 0;
        Vector3 startPos = this.졶(viewMode);
        Vector3 vector = target - startPos;
        string modelName;
        // First view uses Model; other views use Model2 and jitter the direction by up to 0.3 on
        // each axis.
        if (viewMode == EUnitViewMode.FV)
        {
            modelName = 졫().Model;
        }
        else
        {
            modelName = 졫().Model2;
            vector += new Vector3(Random.Range(-0.3f, 0.3f), Random.Range(-0.3f, 0.3f), Random.Range(-0.3f, 0.3f));
        }
        // The distance is taken to the unjittered target and becomes the z scale, so a 40-unit
        // shot stretches the effect to a length scale of 40.
        float magnitude = Vector3.Distance(startPos, target);
        string effectName = SEffectManager.GetEffectName(modelName, 졪().isEnemy);
        SEffectTimeout effect = SEffectManager.singleton.GetEffect<SEffectTimeout>(effectName);
        effect.Init(null, startPos, vector, new Vector3(1f, 1f, magnitude), Space.World, global::졶.젎.젭젝, 1f);
        effect.Play();
    }
    protected override void UploadHit(WeaponHitData[][] hits, int bulletId, Vector3 firePos)
    {
        List<p_hitg_info_toc> list = new List<p_hitg_info_toc>();
        for (int i = 0; i < hits.Length; i++)
        {
            for (int j = 0; j < hits[i].Length; j++)
            {
                WeaponHitData weaponHitData = hits[i][j];
                p_hitg_info_toc item = new p_hitg_info_toc
                {
                    id = weaponHitData.조졮,
                    bodyPart = weaponHitData.조젦,
                    pos = weaponHitData.조젚,
                    timeStamp = weaponHitData.조졳
                };
                list.Add(item);
            }
        }
        // This follows the rifle's upload: hits are flattened in order, a zero firePos becomes a
        // point 20 units along forwardCamera, and the attack and fire messages share missleIndex.
        this.젥졌 = (this.젥졌 + 1) % 1000;
        int missleIndex = SBulletBase.GetMissleIndex();
        firePos = ((firePos == Vector3.zero) ? (global::졟.졟졟.singleton.positionSlot + global::졟.졟졟.singleton.forwardCamera * 20f) : firePos);
        tos_fight_atk tos_fight_atk = new tos_fight_atk
        {
            firePose = this.젥졌,
            fireDir = firePos,
            index = missleIndex,
            bullet_id = this.졫().ID,
            action = this.젝(),
            time = Time.realtimeSinceStartup - global::졶.젗.졒졆.젛()
        };
        global::졶.점.Send(tos_fight_atk);
        global::졶.점.Send(new tos_fight_fireg
        {
            fromPos = 졈().hero.modelUnit.position,
            hitList = list.ToArray(),
            index = missleIndex,
            firePos = firePos,
            bullet_id = bulletId,
            is_instance = 졫().is_instance,
            time = Time.realtimeSinceStartup - global::졶.젗.졒졆.젛()
        });
    }
    internal override void NoticeHit(toc_fight_atk attack)
    {
        base.NoticeHit(attack);
        this.졗졨 = 0;
        // One pass runs per Shrapnel count. FPV is chosen when 졘() is false and FV otherwise, and
        // only FPV directions get up to 0.03 jitter on each axis.
        for (int i = 0; i < this.졫().Shrapnel; i++)
        {
            this.졶(attack.fireDir, (!졘()) ? EUnitViewMode.FPV : EUnitViewMode.FV);
            Vector3 startPos = this.졶((!졘()) ? EUnitViewMode.FPV : EUnitViewMode.FV);
            Vector3 direction = Vector3.Normalize(attack.fireDir - startPos);
            if (!졘())
            {
                direction += new Vector3(Random.Range(-0.03f, 0.03f), Random.Range(-0.03f, 0.03f), Random.Range(-0.03f, 0.03f));
            }
            this.졶(startPos, direction, "mat_effect_gun");
        }
    }
}
