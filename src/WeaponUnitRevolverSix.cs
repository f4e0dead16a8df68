/// <summary>
/// A six-shot WeaponUnitRevolver that fires only bursts. It keeps its own burstReady, remoteFireId,
/// SetSixHit, CanFire and GetBurstCooldown, and still uses the inherited FireOnce for each shot. A
/// burst clears burstReady, and BurstState steps through up to six shots on 졐() timers. Finish
/// re-arms after a burst cooldown that is cached on first use. For the main hero, SetSixHit sends
/// the add motion at once and delays the delete until that cooldown plus 0.1 s; remote shots are
/// replayed under remoteFireId.
/// </summary>
internal class WeaponUnitRevolverSix : WeaponUnitRevolver
{
    public const string 졞젭 = "sixhit";

    /// <summary>
    /// Cached by GetBurstCooldown; 0 means not yet computed.
    /// </summary>
    private float burstCooldown;

    /// <summary>
    /// Re-arms this class's burstReady after the base release, so OnCoolDown no longer reports a
    /// running burst.
    /// </summary>
    public override void Release()
    {
        base.Release();
        this.burstReady = true;
    }

    /// <summary>
    /// There is no single-shot branch here: every permitted fire starts a burst.
    /// </summary>
    protected override void Fire()
    {
        if (!this.CanFire())
        {
            return;
        }

        this.FireBurst();
    }

    /// <summary>
    /// Same setup as the base FireBurst, but it uses this class's BurstState, so shots follow the
    /// rules in its Step.
    /// </summary>
    protected void FireBurst()
    {
        int count = this.졺().젭();
        if (count > 0)
        {
            var burst = new BurstState();
            burst.owner = this;
            this.burstReady = false;
            if (count > 6)
            {
                count = 6;
            }

            burst.fireId = this.졈().lastFireID == 0 ? 10 : this.졈().lastFireID * -10;
            this.SetSixHit(false);
            burst.fireStep = burst.Step;
            burst.fireStep.Invoke(0, count);
        }
    }

    /// <summary>
    /// Finishing delays the delete motion by GetBurstCooldown() + 0.1 s, so the motion lasts past
    /// the cooldown; starting sends the add at once.
    /// </summary>
    protected void SetSixHit(bool finished)
    {
        if (this.졪().modelUnit != null && this.졪().modelUnit.aniCtrl != null)
        {
            this.졪().modelUnit.aniCtrl.졶(WeaponUnitRevolverSix.졞젭, finished);
        }

        if (this.젠젮.isHeroMain)
        {
            if (finished)
            {
                var f = this.GetBurstCooldown() + 0.1f;

                TimerManager.SetTimeOut(f, this.SendDelMotion, false);
            }
            else
            {
                global::졶.점.Send(new tos_fight_add_motion
                {
                    motion = new p_motion_info
                    {
                        id = this.GetHashCode(),
                        start_time = UnityEngine.Time.realtimeSinceStartup,
                        end_time = UnityEngine.Time.realtimeSinceStartup + 5f,
                        type = 0,
                        motion_params = new int[]
                        {
                            this.젠졅.id,
                            this.졅(),
                            1
                        }
                    }
                });
            }
        }
    }

    /// <summary>
    /// No base fallback: every received fire is replayed under remoteFireId, including its initial
    /// 1, with up to 0.03 of random spread per axis.
    /// </summary>
    internal override void FireToClient(toc_fight_fire fire)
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

    protected override void OnMouseDown()
    {
        if (this.CanFire())
        {
            base.OnMouseDown();
        }
    }

    /// <summary>
    /// Same 5 s re-arm rule as the base, applied to this class's burstReady.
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
    /// Computed once: the larger of the two slots' 졐() is stored and returned on later calls
    /// without checking either slot again. If the first call sees 0.5 and 0.8, it stores 0.8, and
    /// later changes are not seen. A computed 0 is not cached, so the check repeats.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    private float GetBurstCooldown()
    {
        if (burstCooldown > 0.0f)
        {
            return burstCooldown;
        }
        
        int index = (this.젠젬 + 1) % 2;
        var weaponUnitByIndex = this.젠졅.GetWeaponUnitByIndex(index);
        if (weaponUnitByIndex != null && weaponUnitByIndex.졐() > this.졐())
        {
            this.burstCooldown = weaponUnitByIndex.졐();
        }
        else
        {
            this.burstCooldown = this.졐();
        }
        return this.burstCooldown;
    }

    /// <summary>
    /// While a burst runs, any result other than 4 becomes 2.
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
    /// fireId 0 marks the end. For other heroes, a start stores the derived id (lastFireID 0 gives
    /// 10, and 4 gives -40), and an end stores 0.
    /// </summary>
    public override void SetMotion(int fireId)
    {
        if (this.졪() != null)
        {
            var finished = (fireId == 0);
            this.SetSixHit(finished);
            if (!this.졪().isHeroMain)
            {
                if (!finished)
                {
                    this.remoteFireId = this.졈().lastFireID == 0 ? 10 : this.졈().lastFireID * -10;
                    return;
                }

                this.remoteFireId = fireId;
            }
        }
    }

    private bool burstReady = true;
    private int remoteFireId = 1;

    private sealed class BurstState
    {
        public int fireId;
        public System.Action<int, int> fireStep;
        public WeaponUnitRevolverSix owner;

        public void Step(int index, int count)
        {
            var next = new NextShot();
            next.burst = this;
            next.index = index;
            next.count = count;
            // When 젠졈 is set, the step returns without re-arming burstReady; Release or
            // OnCoolDown's 5 s check re-arms it later.
            if (this.owner.젠졈)
            {
                return;
            }

            if (!this.owner.젓())
            {
                this.owner.SetSixHit(true);
                this.owner.burstReady = true;
                return;
            }

            if (!this.owner.젠젮.heroData.alive) // if dead
            {
                this.owner.SetSixHit(true);
                this.owner.burstReady = true;
                return;
            }
            
            this.owner.FireOnce(this.fireId); // do weapon fire
            next.index++;
            if (next.index == next.count) // last fire
            {
                // The finished flag is raised as soon as the last shot goes out, so Finish only
                // has to re-arm.
                this.owner.SetSixHit(true);

                var f = this.owner.GetBurstCooldown();

                TimerManager.SetTimeOut(f, this.Finish, false);
            }
            else // other fire
            {
                var f2 = this.owner.졐();

                TimerManager.SetTimeOut(f2, next.Run, false);
            }
        }

        /// <summary>
        /// Only re-arms burstReady, unlike the base Finish, which also raises the finished flag
        /// again.
        /// </summary>
        private void Finish()
        {
            this.owner.burstReady = true;
        }

        private sealed class NextShot
        {
            public WeaponUnitRevolverSix.BurstState burst;
            public int index;
            public int count;

            public void Run()
            {
                this.burst.fireStep.Invoke(this.index, this.count);
            }
        }
    }

    /// <summary>
    /// Deletes the motion sent by SetSixHit(false), matched by GetHashCode().
    /// </summary>
    private void SendDelMotion()
    {
        global::졶.점.Send(new tos_fight_del_motion
        {
            id = this.GetHashCode()
        });
    }
}
