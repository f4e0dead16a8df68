/*
 * A revolver that fires a single shot when 젠젬 is 0 and otherwise a burst of up to six shots, only
 * while the other weapon slot is idle. A burst clears burstReady, then BurstState steps through
 * the shots on timers and re-arms after the larger of the two slots' 졐() values. OnCoolDown
 * reports true while a burst runs. SetSixHit drives the "sixhit" animation flag and, for the main
 * hero, sends add or delete motion messages through MotionSync on a timer. For other heroes,
 * SetMotion picks the id that FireToClient uses to replay shots with small random spread.
 */
using System.Linq;

internal class WeaponUnitRevolver : WeaponUnitGun
{
    /// <summary>
    /// Animation flag name passed by SetSixHit.
    /// </summary>
    public const string 졠젦 = "sixhit";

    /// <summary>
    /// Returns early when 졫() is null. Otherwise it builds the muzzle effect at 젠젮.position, then
    /// stops it and hands it back through SEffectManager.singleton.Reclaim in the same call.
    /// </summary>
    public override void EffectMuzzleFlash()
    {
        if (this.졫() == null)
        {
            return;
        }

        if (!string.IsNullOrEmpty(this.졫().Model))
        {
            var effectName =
                SEffectManager.GetEffectName(this.졫().Model, this.졪().isEnemy);


            var effect =
                SEffectManager.singleton.GetEffect<SEffectTimeout>(effectName);

            effect.Init(global::졶.젻.젮졌.졫(), this.젠젮.position, UnityEngine.Space.World, global::졶.젎.젭젝);

            effect.Stop(false);
            SEffectManager.singleton.Reclaim(effect);
        }
    }

    /// <summary>
    /// With 젠젬 equal to 0, a single shot goes out with fire id -1; any other value starts a burst.
    /// </summary>
    protected override void Fire()
    {
        if (!this.CanFire())
        {
            return;
        }

        if (this.젠젬 == 0)
        {
            this.FireOnce(-1);
            return;
        }

        this.FireBurst();
    }

    /// <summary>
    /// Casts one ray per Shrapnel pellet and sends all hit arrays together. Only the first pellet's
    /// hit position is used for the report and the bullet effect. With Shrapnel 0 the array is
    /// empty and that position stays Vector3.zero.
    /// </summary>
    protected void FireOnce(int fireId)
    {
        this.젠점.Reset();
        this.젠점.status = EActionStatus.Casting;
        this.졶(UnityEngine.Time.timeSinceLevelLoad);
        this.졭();
        this.졈().UnitFire(this, fireId);
        this.졗졨 = 0;
        var firstHitPos = UnityEngine.Vector3.zero;
        var hits = new WeaponHitData[this.졫().Shrapnel][];
        for (int i = 0; i < hits.Length; i++)
        {
            UnityEngine.Vector3 hitPos;
            hits[i] = this.졶(this.졛(),
                this.졫().ID,out hitPos)
                .ToArray<WeaponHitData>();

            if (i == 0)
            {
                firstHitPos = hitPos;
            }
        }

        this.졶(hits, this.졫().ID, firstHitPos);
        this.졶(firstHitPos, EUnitViewMode.FV);
    }

    protected void FireBurst()
    {
        // Shot count from 졺().젭(), capped at 6 below; zero or less starts nothing and leaves
        // burstReady as it was.
        int count = this.졺().젭();
        if (count > 0)
        {
            var burst = new BurstState();
            burst.owner = this;
            // Cleared before the first shot, so OnCoolDown and IPartName2BodyPart treat the burst
            // as running.
            this.burstReady = false;
            if (count > 6)
            {
                count = 6;
            }

            // 0 gives 10; otherwise the id is lastFireID times -10, so 2 gives -20.
            burst.fireId = this.졈().lastFireID == 0 ? 10 : this.졈().lastFireID * -10;
            this.SetSixHit(false);
            burst.fireStep = burst.Step;
            // The first shot fires immediately; later shots wait on timers.
            burst.fireStep.Invoke(0, count);
        }
    }

    /// <summary>
    /// The flag is stored in MotionSync so the timer sends the matching message: an add after 0 s
    /// when starting, or a delete after 0.1 s when finished.
    /// </summary>
    protected void SetSixHit(bool finished)
    {
        var motionSync = new MotionSync();
        motionSync.finished = finished;
        motionSync.owner = this;

        if (this.졪().modelUnit != null && this.졪().modelUnit.aniCtrl != null)
        {
            this.졪().modelUnit.aniCtrl.졶(WeaponUnitRevolver.졠젦, motionSync.finished);
        }

        if (this.젠젮.isHeroMain)
        {
            float t = (!motionSync.finished) ? 0f : 0.1f;

            TimerManager.SetTimeOut(t, motionSync.Send, false);
        }
    }

    /// <summary>
    /// With remoteFireId still 1, the base handles the shot. Otherwise each Shrapnel trace runs
    /// from the TV origin toward fire.hitPos, with up to 0.03 of random spread per axis added after
    /// normalising.
    /// </summary>
    internal override void FireToClient(toc_fight_fire fire)
    {
        if (this.remoteFireId == 1)
        {
            base.FireToClient(fire);
        }
        else
        {
            this.졈().UnitFire(this, this.remoteFireId);
            this.졗졨 = 0;
            for (int i = 0; i < this.졫().Shrapnel; i++)
            {
                this.졶(fire.hitPos, EUnitViewMode.TV);
                var vector = this.졶(EUnitViewMode.TV);
                UnityEngine.Vector3 direction;
                direction = UnityEngine.Vector3.Normalize(fire.hitPos - vector) + new 
                    UnityEngine.Vector3(UnityEngine.Random.Range(-0.03f, 0.03f), 
                    UnityEngine.Random.Range(-0.03f, 0.03f), UnityEngine.Random.Range(-0.03f, 0.03f));
                this.졶(vector, direction, "mat_effect_gun");
            }
        }
    }

    protected override void OnMouseDown()
    {
        if (this.CanFire())
        {
            base.OnMouseDown();
        }
    }

    /// <summary>
    /// After more than 5 s since 점(), burstReady is set again and the base decides. Before that, a
    /// running burst always reports true: for example, 3 s into a burst the result is true whatever
    /// the base says.
    /// </summary>
    public override bool OnCoolDown()
    {
        if (UnityEngine.Time.timeSinceLevelLoad - this.점() > 5f)
        {
            this.burstReady = true;
            return base.OnCoolDown();
        }

        return !this.burstReady || base.OnCoolDown();
    }

    /// <summary>
    /// (젠젬 + 1) % 2 picks the other of two slots: 0 gives 1, and 1 gives 0. Firing is refused when
    /// 젻() reports status WeaponUnit.젠졛[index] or that unit's 졀() is true. With no unit in that
    /// slot, firing is allowed.
    /// </summary>
    private bool CanFire()
    {
        int index = (this.젠젬 + 1) % 2;
        var weaponUnitByIndex = this.젠졅.GetWeaponUnitByIndex(index);
        if (weaponUnitByIndex != null)
        {
            if (this.젻().GetStatus(WeaponUnit.젠졛[index]))
            {
                return false;
            }

            if (weaponUnitByIndex.졀())
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Larger of the two slots' 졐(): 0.5 here and 0.8 on the other slot gives 0.8.
    /// </summary>
    private float GetBurstCooldown()
    {
        int index = (this.젠젬 + 1) % 2;
        var weaponUnitByIndex = this.젠졅.GetWeaponUnitByIndex(index);
        if (weaponUnitByIndex != null && weaponUnitByIndex.졐() > this.졐())
        {
            return weaponUnitByIndex.졐();
        }

        return this.졐();
    }

    /// <summary>
    /// Same frequency gate as the DeadEye version: skipped while 졗졍 is below a positive
    /// BulletEffectFrequency. TV view uses Model2 with up to 0.3 of random offset per axis, and the
    /// effect is stretched along z to the hit distance.
    /// </summary>
    protected override void PlayBulletFire(UnityEngine.Vector3 hitPos, EUnitViewMode viewMode)
    {
        if (ExtendFuncHelper.IsNullOrEmpty(this.졫().Model))
        {
            return;
        }

        this.졗졍++;
        if (this.졫().BulletEffectFrequency > 0 &&
            this.졗졍 < this.졫().BulletEffectFrequency)
        {
            return;
        }

        this.졗졍 = 0;
        var origin = this.졶(viewMode);
        var direction = hitPos - origin;
        string model;
        if (viewMode == EUnitViewMode.FV)
        {
            model = this.졫().Model;
        }
        else
        {
            model = this.졫().Model2;
            direction += new UnityEngine.Vector3(UnityEngine.Random.Range(-0.3f, 0.3f), UnityEngine.Random.Range(
                    -0.3f, 0.3f), UnityEngine.Random.Range(-0.3f, 0.3f));
        }

        var distance = UnityEngine.Vector3.Distance(origin, hitPos);

        var effectName = SEffectManager.GetEffectName(model, 졪().isEnemy);

        var effect =
        SEffectManager.singleton.GetEffect<SEffectTimeout>(effectName);

        effect.Init(null, origin, direction,
            new UnityEngine.Vector3(1f, 1f, distance), UnityEngine.Space.World, global::졶.젎.젭젝);

        effect.Play();
    }

    /// <summary>
    /// While a burst runs, every result except 4 becomes 2; outside a burst the base result passes
    /// through.
    /// </summary>
    protected override int IPartName2BodyPart(string name)
    {
        int result = base.IPartName2BodyPart(name);
        if (!this.burstReady && result != 4)
        {
            result = 2;
        }

        return result;
    }

    /// <summary>
    /// fireId 0 marks the end. For other heroes, an end stores the id derived from 졈().lastFireID,
    /// and any other fireId is stored as given.
    /// </summary>
    public override void SetMotion(int fireId)
    {
        if (this.졪() != null)
        {
            this.SetSixHit(fireId == 0);
            if (!this.졪().isHeroMain)
            {
                if (fireId == 0)
                {
                    this.remoteFireId =
                        졈().lastFireID == 0 ? 10 : 졈().lastFireID * -10;
                    return;
                }

                this.remoteFireId = fireId;
            }
        }
    }

    /// <summary>
    /// False from the start of a burst until Finish, an interrupted Step, or OnCoolDown's 5 s
    /// check.
    /// </summary>
    private bool burstReady = true;
    private int remoteFireId = 1;

    /// <summary>
    /// fireStep points at Step so NextShot can re-enter it from a timer.
    /// </summary>
    private sealed class BurstState
    {
        public int fireId;
        public System.Action<int, int> fireStep;
        public WeaponUnitRevolver owner;

        /// <summary>
        /// Stops and re-arms burstReady when 젓() is false or 젠젮 is dead. Otherwise it fires with
        /// the burst's id, then waits 졐() before the next shot. After the last shot it raises the
        /// finished flag and waits GetBurstCooldown() before calling Finish.
        /// </summary>
        public void Step(int index, int count)
        {
            var next = new BurstState.NextShot();
            next.burst = this;
            next.index = index;
            next.count = count;
            if (!this.owner.젓())
            {
                this.owner.SetSixHit(true);
                this.owner.burstReady = true;
                return;
            }

            if (!this.owner.젠젮.heroData.alive)
            {
                this.owner.SetSixHit(true);
                this.owner.burstReady = true;
                return;
            }

            this.owner.FireOnce(this.fireId);
            next.index++;
            if (next.index == next.count)
            {
                this.owner.SetSixHit(true);

                var f = this.owner.GetBurstCooldown();

                TimerManager.SetTimeOut(f, this.Finish, false);
            }
            else
            {
                var f2 = this.owner.졐();

                TimerManager.SetTimeOut(f2, next.Run, false);
            }
        }

        /// <summary>
        /// Raises the finished flag again and re-arms burstReady once the cooldown has passed.
        /// </summary>
        private void Finish()
        {
            this.owner.SetSixHit(true);
            this.owner.burstReady = true;
        }

        private sealed class NextShot
        {
            public WeaponUnitRevolver.BurstState burst;
            public int index;
            public int count;

            public void Run()
            {
                this.burst.fireStep.Invoke(this.index, this.count);
            }
        }
    }

    /// <summary>
    /// Holds the owner and the flag so the delayed Send knows which message to send. The add and
    /// the delete share owner.GetHashCode() as id, and the add ends five seconds after it is sent.
    /// </summary>
    private sealed class MotionSync
    {
        public WeaponUnitRevolver owner;
        public bool finished;

        public void Send()
        {
            if (!this.finished)
            {
                global::졶.점.Send(new tos_fight_add_motion
                {
                    motion = new p_motion_info
                    {
                        id = this.owner.GetHashCode(),
                        start_time = UnityEngine.Time.realtimeSinceStartup,
                        end_time = UnityEngine.Time.realtimeSinceStartup + 5f,
                        type = 0,
                        motion_params = new int[]
                        {
                            this.owner.젠졅.id,
                            this.owner.졅(),
                            1
                        }
                    }
                });
            }
            else
            {
                global::졶.점.Send(new tos_fight_del_motion
                {
                    id = this.owner.GetHashCode()
                });
            }
        }
    }
}
