/*
 * Runs a lock-on burst. 젬 gathers selected, unreleased heroes of the other camp into candidates. 졁
 * keeps those in front of 젠젮 whose head or hips slot is not blocked, and sorts them by angle. 졾
 * then plans six shots over those slots. While aiming, the main hero's move, jump, look, fire,
 * skill and switch are forbidden, and Update (when 젠젮.isFV) eases the model's fire angle toward
 * the current target each frame. DeadEyeBurst fires one shot per timer tick through Fire and ends
 * on the last shot, on death, or when 젛 clears aiming.
 */
using System.Linq;

public class WeaponUnitDeadEye : WeaponUnitGun
{
    /// <summary>
    /// Six lock slots written by 졊, one per candidate index; the same array instance is returned by
    /// every call, so a caller's copy is overwritten by the next call.
    /// </summary>
    private HeroBase[] lockedHeroes;
    private HeroMain heroMain;
    /// <summary>
    /// Read and written only through IsAiming and SetAiming; DeadEyeBurst.Step checks it before
    /// every shot, so clearing it stops a running burst.
    /// </summary>
    private bool aiming;
    /// <summary>
    /// aimElapsed counts seconds since StartAim and aimDuration is the easing time; a duration of 0
    /// makes the next UpdateAim jump straight to the target.
    /// </summary>
    private float aimElapsed;
    private float aimDuration;
    /// <summary>
    /// Current fire angle, eased toward twice the target's screen offset and reset to 0 when aiming
    /// ends.
    /// </summary>
    private float fireAngleX;
    private float fireAngleY;
    /// <summary>
    /// Slot being eased toward; UpdateAim does nothing while it is null.
    /// </summary>
    private UnityEngine.Transform aimTarget;

    [System.Runtime.CompilerServices.SpecialName]
    private bool IsAiming()
    {
        return this.aiming;
    }

    /// <summary>
    /// On entry this adds six forbids on the main hero and plays "ultimate2". On exit it makes the
    /// matching six Del calls, zeroes the fire angle and plays "ultimate2_empty". Each Add call on
    /// entry has a Del partner on exit, so a true should be followed by a false.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    private void SetAiming(bool value)
    {
        this.aiming = value;
        if (value)
        {
            if (this.heroMain != null)
            {
                this.heroMain.AddForbidMove();
                this.heroMain.AddForbidJump();
                this.heroMain.AddForbidLookAround();
                this.heroMain.AddForbidFire();
                this.heroMain.AddForbidSkill();
                this.heroMain.AddForbidSwitch();
            }

            if (this.젠젮.modelUnit != null)
            {
                this.젠젮.modelUnit.aniCtrl.졶("ultimate2", -1, 0f);
            }
        }
        else
        {
            if (this.heroMain != null)
            {
                this.heroMain.DelForbidMove();
                this.heroMain.DelForbidJump();
                this.heroMain.DelForbidLookAround();
                this.heroMain.DelForbidFire();
                this.heroMain.DelForbidSkill();
                this.heroMain.DelForbidSwitch();
                // Zeroing here makes the next StartAim ease from the screen centre, since angle 0
                // matches a screen offset of 0, instead of from the last target.
                this.fireAngleX = 0f;
                this.fireAngleY = 0f;
                this.heroMain.modelUnit.SetFireAngle(0f, 0f);
            }

            if (this.젠젮.modelUnit != null)
            {
                this.젠젮.modelUnit.aniCtrl.졶("ultimate2_empty", -1, 0f);
            }
        }
    }

    /// <summary>
    /// heroMain is null when 젠젮 is not a HeroMain, which makes SetAiming skip the forbids and
    /// UpdateAim return at once.
    /// </summary>
    public override void Init(SWeaponBase weapon, int bulletID, int weaponIndex)
    {
        base.Init(weapon, bulletID, weaponIndex);
        this.heroMain = this.젠젮 as HeroMain;
        this.lockedHeroes = new HeroBase[6];
    }

    /// <summary>
    /// UpdateAim adds Time.deltaTime on each call, so easing only advances on frames where this
    /// runs with 젠젮.isFV set.
    /// </summary>
    public override void Update()
    {
        if (this.젠젮.isFV)
        {
            this.젠점.UpdateStatus();
            if (this.IsAiming())
            {
                this.UpdateAim();
            }
        }
    }

    /// <summary>
    /// Empties all six lock slots and the candidate list; 젬 calls it first so a rebuild never keeps
    /// old entries.
    /// </summary>
    public void 졒()
    {
        for (int i = 0; i < 6; i++)
        {
            this.lockedHeroes[i] = null;
        }

        this.candidates.Clear();
    }

    /// <summary>
    /// Rebuilds candidates from the list returned by 졶.젗.졒졆.졁(). It keeps only heroes that are not
    /// released, not servants, selected, not the main hero, and in a camp other than
    /// BattleDataCenter.singleton.heroMainCamp.
    /// </summary>
    public void 젬()
    {
        this.졒();
        this.candidates.Clear();
        var herosInBattle = global::졶.젗.졒졆.졁();
        for (int i = 0; i < herosInBattle.Count; i++)
        {
            HeroBase hero = herosInBattle[i];
            if (hero.released == false && hero.isServant == false && hero.heroData.heroSelected &&
                hero.isHeroMain == false && hero.heroData.camp != BattleDataCenter.singleton.heroMainCamp)
            {
                this.candidates.Add(hero);
            }
        }
    }

    /// <summary>
    /// Checks at most the first six candidates and writes slot i for candidate i. The slot gets the
    /// hero when it is alive, active, in front and has a visible slot, otherwise null. With three
    /// candidates, only slots 0 to 2 are written.
    /// </summary>
    public HeroBase[] 졊()
    {
        int count = this.candidates.Count;
        if (count > 6)
        {
            count = 6;
        }

        for (int i = 0; i < count; i++)
        {
            HeroBase heroBase = this.candidates[i];
            // A dot product of zero or less between 젠젮.face and the direction to the hero means
            // the hero is level with or behind the facing, so it is not locked.
            if (heroBase.released ||
                heroBase.heroData.alive == false
                || heroBase.modelUnit == null
                || heroBase.modelUnit.active == false
                || UnityEngine.Vector3.Dot(this.젠젮.face, (heroBase.position - this.젠젮.position).normalized) <= 0f)
            {
                this.lockedHeroes[i] = null;
            }
            else
            {
                UnityEngine.Transform transform = this.GetVisibleSlot(heroBase);
                if (transform != null)
                {
                    this.lockedHeroes[i] = heroBase;
                }
                else
                {
                    this.lockedHeroes[i] = null;
                }
            }
        }

        return this.lockedHeroes;
    }

    /// <summary>
    /// Refills targetSlots with one visible slot per candidate passing the same checks as 졊, then
    /// sorts them with CompareByAngle. Step reads targetSlots by index during a burst, so calling
    /// this again mid-burst changes which transforms later shots hit.
    /// </summary>
    public void 졁()
    {
        this.targetSlots.Clear();
        for (int i = 0; i < this.candidates.Count; i++)
        {
            HeroBase heroBase = this.candidates[i];
            // The direction is not normalised here; that leaves the sign of the dot product, and
            // so the in-front test, the same as in 졊.
            if (!heroBase.released
                && heroBase.heroData.alive
                && heroBase.modelUnit != null
                && heroBase.modelUnit.active
                && !(UnityEngine.Vector3.Dot(this.젠젮.face, heroBase.position - this.젠젮.position) <= 0f))
            {
                UnityEngine.Transform transform = this.GetVisibleSlot(heroBase);
                if (transform != null)
                {
                    this.targetSlots.Add(transform);
                }
            }
        }

        this.targetSlots.Sort(new System.Comparison<UnityEngine.Transform>(this.CompareByAngle));
    }

    /// <summary>
    /// Tries the head slot, then the hips. It returns the first slot whose straight line from
    /// 졟.졟졟.singleton.positionSlot is not blocked on the 졶.젎.젭젾 layers, and null when both are
    /// missing or blocked.
    /// </summary>
    private UnityEngine.Transform GetVisibleSlot(HeroBase hero)
    {
        UnityEngine.Vector3 positionSlot =
            global::졟.졟졟.singleton.positionSlot;

        int layers = global::졶.젎.젭젾;
        UnityEngine.Transform transform = null;
        transform = hero.modelUnit.GetSlot("Bip_Head");
        if (transform != null && !UnityEngine.Physics.Linecast(
                positionSlot, transform.position, layers))
        {
            return transform;
        }

        transform = hero.modelUnit.GetSlot("Bip_Hips");
        if (transform != null && !UnityEngine.Physics.Linecast(
                positionSlot, transform.position, layers))
        {
            return transform;
        }

        return null;
    }

    /// <summary>
    /// Plans shots over the current targetSlots, turns aiming on, starts easing toward the first
    /// target, and after interval seconds hands control to DeadEyeBurst.Start. When no slot is
    /// visible it returns before aiming is set, so nothing changes.
    /// </summary>
    public void 졾()
    {
        var burst = new DeadEyeBurst();
        burst.owner = this;

        this.졁();
        var count = this.targetSlots.Count;
        if (count == 0)
        {
            return;
        }

        // Fire id from 졈().lastFireID: 0 gives 10, and 3 gives -30.
        burst.fireId = this.졈().lastFireID == 0 ? 10 : this.졈().lastFireID * -10;
        this.SetSixHit(false);
        // order maps each burst step to an index in targetSlots.
        burst.order = this.BuildShotOrder(count);
        burst.interval = this.졐();
        this.SetAiming(true);

        burst.fireStep = burst.Step;

        // The first target is eased over the same 졐() seconds that pass before the first shot.
        this.StartAim(this.targetSlots[burst.order[0]], this.졐());
        TimerManager.SetTimeOut(burst.interval, burst.Start, false);
    }

    /// <summary>
    /// Sets the "sixhit" animation flag to finished. For the main hero, a start sends an add motion
    /// at once, ending five seconds later, and a finish schedules SendDelMotion 졐() + 0.1 seconds
    /// later. Both use GetHashCode() as the id, so the delete matches this instance's add.
    /// </summary>
    protected void SetSixHit(bool finished)
    {
        if (this.졪().modelUnit != null && this.졪().modelUnit.aniCtrl != null)
        {
            this.졪().modelUnit.aniCtrl.졶("sixhit", finished);
        }

        if (this.젠젮.isHeroMain)
        {
            if (finished)
            {
                var f = this.졐() + 0.1f;

                TimerManager.SetTimeOut(f, SendDelMotion, false);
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
    /// Fires one shot at targetTrans. It snaps the aim with a zero-length StartAim, casts
    /// GetAimRay, and passes the hits as a single-element jagged array with the hit position.
    /// </summary>
    public void Fire(int fireId, UnityEngine.Transform targetTrans)
    {
        this.젠점.Reset();
        this.젠점.status = EActionStatus.Casting;
        this.졭();
        base.젛();
        this.졈().UnitFire(this, fireId);
        base.졶(UnityEngine.Time.timeSinceLevelLoad);
        // With duration 0, the first UpdateAim with a non-zero Time.deltaTime gets t = 1 and puts
        // the fire angle fully on the target.
        this.StartAim(targetTrans, 0f);

        UnityEngine.Vector3 hitpos;
        var ray = this.GetAimRay(targetTrans);
        var hitdatas = this.졶(ray, this.졫().ID, out hitpos).ToArray();
        this.졶(hitpos, EUnitViewMode.FV);
        this.졶(new WeaponHitData[][]
        {
            hitdatas
        }, this.졫().ID, hitpos);
    }

    /// <summary>
    /// remoteFireId keeps its initial 1 until SetMotion runs for a non-main hero, since SetMotion
    /// only stores 0, 10 or a multiple of -10. While it is 1 the base handles the shot. Otherwise
    /// the shot is replayed under remoteFireId, with one TV trace per Shrapnel pellet toward
    /// fire.hitPos.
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
                direction = UnityEngine.Vector3.Normalize(fire.hitPos - vector);
                this.졶(vector, direction, "mat_effect_gun");
            }
        }
    }

    /// <summary>
    /// Ray from 졟.졟졟.singleton.positionSlot through the target, the same start point GetVisibleSlot
    /// uses for its line checks.
    /// </summary>
    private UnityEngine.Ray GetAimRay(UnityEngine.Transform target)
    {
        return new UnityEngine.Ray(
            global::졟.졟졟.singleton.positionSlot,
            (target.position - global::졟.졟졟.singleton.positionSlot).normalized);
    }

    private void StartAim(UnityEngine.Transform target, float duration)
    {
        this.aimElapsed = 0f;
        this.aimDuration = duration;
        this.aimTarget = target;
        this.UpdateAim();
    }

    /// <summary>
    /// t rises linearly to 1 over aimDuration, but each Lerp starts from the current angle rather
    /// than the start angle. So the gap closes faster than linearly: at t = 0.5, that frame covers
    /// half of what remains.
    /// </summary>
    private void UpdateAim()
    {
        if (this.aimTarget == null || heroMain == null || heroMain.modelUnit == null)
        {
            return;
        }

        var offset = this.ToScreenOffset(this.aimTarget.position);
        this.aimElapsed += UnityEngine.Time.deltaTime;
        var t = (this.aimElapsed > this.aimDuration) ? 1f : (this.aimElapsed/this.aimDuration);
        this.fireAngleX = UnityEngine.Mathf.Lerp(this.fireAngleX, offset.x*2f, t);
        this.fireAngleY = UnityEngine.Mathf.Lerp(this.fireAngleY, offset.y*2f, t);
        this.heroMain.modelUnit.SetFireAngle(this.fireAngleX, this.fireAngleY);
    }

    /// <summary>
    /// Gives the point's screen offset from the centre, with both axes divided by screen height. On
    /// 1920x1080, x = 1500 gives (1500 - 960) / 1080 = 0.5. Screen.width / 2 is integer division,
    /// so a width of 1921 still uses 960.
    /// </summary>
    private UnityEngine.Vector2 ToScreenOffset(UnityEngine.Vector3 worldPosition)
    {
        UnityEngine.Vector3 screenPoint =
            UnityEngine.Camera.main.WorldToScreenPoint(worldPosition);
        UnityEngine.Vector2 result;
        result.x = (screenPoint.x - 
            (UnityEngine.Screen.width / 2)) / ((float) UnityEngine.Screen.height);
        result.y = (screenPoint.y - (UnityEngine.Screen.height / 2))
            / ((float) UnityEngine.Screen.height);
        return result;
    }

    /// <summary>
    /// Returns the targetSlots index for each step. One target gets all zeros from new int[6], two
    /// targets get three shots each, and three get two each.
    /// </summary>
    private int[] BuildShotOrder(int count)
    {
        int targets = count;
        switch (targets)
        {
            case 1:
                return new int[6];
            case 2:
                return new int[]
                {
                    0,
                    0,
                    0,
                    1,
                    1,
                    1
                };
            case 3:
                return new int[]
                {
                    0,
                    0,
                    1,
                    1,
                    2,
                    2
                };
            // Four and five targets get a seven-entry array of fixed indices plus random extras.
            // Integer UnityEngine.Random.Range excludes its upper bound, so each extra lies in
            // 0..count-2. Sorting then keeps shots at the same index next to each other.
            case 4:
                {
                    int extraFirst =
                        UnityEngine.Random.Range(0, count - 1);
                    int extraSecond =
                        UnityEngine.Random.Range(0, count - 1);
                    int[] order =
                        new int[]
                    {
                        0,
                        1,
                        2,
                        3,
                        4,
                        0,
                        0
                    };

                    order[5] = extraFirst;
                    order[6] = extraSecond;
                    int[] sorted =
                        order;
                    System.Array.Sort<int>(sorted);
                    return sorted;
                }
            case 5:
                {
                    int extra =
                        UnityEngine.Random.Range(0, count - 1);
                    int[] order2 =
                        new int[]
                    {
                        0,
                        1,
                        2,
                        3,
                        4,
                        5,
                        0
                    };

                    order2[6] = extra;
                    int[] sorted2 =
                        order2;
                    System.Array.Sort<int>(sorted2);
                    return sorted2;
                }
        }

        // Start always requests six steps, so only the first six entries of any returned order are
        // read.
        return new int[]
        {
            0,
            1,
            2,
            3,
            4,
            5,
            6
        };
    }

    /// <summary>
    /// Orders slots by ascending angle between 젠젮.right and the direction from 졪().position to the
    /// slot. Equal angles compare as 0, and List.Sort is not stable, so their relative order is not
    /// fixed.
    /// </summary>
    private int CompareByAngle(UnityEngine.Transform x, UnityEngine.Transform y)
    {
        float angleX = UnityEngine.Vector3.Angle(this.젠젮.right, x.position - this.졪().position);
        float angleY = UnityEngine.Vector3.Angle(this.젠젮.right, y.position - this.졪().position);
        if (angleX == angleY)
        {
            return 0;
        }

        if (angleX > angleY)
        {
            return 1;
        }

        return -1;
    }

    /// <summary>
    /// Deletes the motion added by SetSixHit(false), matched by GetHashCode().
    /// </summary>
    private void SendDelMotion()
    {
        global::졶.점.Send(new tos_fight_del_motion
        {
            id = this.GetHashCode()
        });
    }

    /// <summary>
    /// Skipped when Model is empty. 졗졍 counts calls: with BulletEffectFrequency 3, the first two
    /// calls return and the third plays and resets the counter. A frequency of 0 or less plays
    /// every time.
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
            // TV view uses Model2 and adds up to 0.3 of random offset on each axis of the
            // direction.
            model = this.졫().Model2;
            direction += new UnityEngine.Vector3(UnityEngine.Random.Range(
                    -0.3f, 0.3f), UnityEngine.Random.Range(-0.3f, 0.3f), UnityEngine.Random.Range(-0.3f, 0.3f));
        }

        var distance = UnityEngine.Vector3.Distance(origin, hitPos);
        var effectName = SEffectManager.GetEffectName(model, 졪().isEnemy);

        var effect =
        SEffectManager.singleton.GetEffect<SEffectTimeout>(effectName);

        // The z scale is the origin-to-hit distance, stretching the effect to reach hitPos.
        effect.Init(null, origin, direction,
            new UnityEngine.Vector3(1f, 1f, distance), UnityEngine.Space.World, global::졶.젎.젭젝);

        effect.Play();
    }

    /// <summary>
    /// Cancels a burst from outside: once aiming is cleared, the next DeadEyeBurst.Step returns
    /// without firing. Does nothing when not aiming.
    /// </summary>
    public void 젛()
    {
        if (this.IsAiming())
        {
            this.SetAiming(false);
            this.SetSixHit(true);
        }
    }

    /// <summary>
    /// fireId 0 marks the end. For other heroes, an end stores 0 in remoteFireId, and a start
    /// stores the id derived from 졈().lastFireID as in 졾.
    /// </summary>
    public override void SetMotion(int fireId)
    {
        var finished = (fireId == 0);
        this.SetSixHit(finished);
        if (!this.졪().isHeroMain)
        {
            if (!finished)
            {
                this.remoteFireId = 졈().lastFireID == 0 ? 10 : this.졈().lastFireID * -10;
                return;
            }
            this.remoteFireId = fireId;
        }
    }

    /// <summary>
    /// Filled by 젬, and read by 졊 and 졁.
    /// </summary>
    private System.Collections.Generic.List<HeroBase> candidates =
        new System.Collections.Generic.List<HeroBase>();
    /// <summary>
    /// Sorted visible slots from 졁, indexed through DeadEyeBurst.order.
    /// </summary>
    private System.Collections.Generic.List<UnityEngine.Transform> targetSlots =
        new System.Collections.Generic.List<UnityEngine.Transform>();
    /// <summary>
    /// 1 sends FireToClient down the base path.
    /// </summary>
    private int remoteFireId = 1;

    /// <summary>
    /// One burst's plan; fireStep points at Step so NextShot can call back into it from a timer.
    /// </summary>
    private sealed class DeadEyeBurst
    {
        public int fireId;
        public int[] order;
        public float interval;
        public System.Action<int, int> fireStep;
        public WeaponUnitDeadEye owner;

        /// <summary>
        /// Runs shot index of count. It returns if aiming was cleared, and ends the burst if 젠젮
        /// died; otherwise it fires at the planned slot. After the last shot it ends aiming; before
        /// that, it eases toward the next slot and schedules NextShot after interval seconds.
        /// </summary>
        public void Step(int index, int count)
        {
            var next = new DeadEyeBurst.NextShot();
            next.burst = this;
            next.index = index;
            next.count = count;
            if (!this.owner.IsAiming())
            {
                return;
            }

            if (!this.owner.젠젮.heroData.alive)
            {
                this.owner.SetAiming(false);
                this.owner.SetSixHit(true);
                return;
            }

            this.owner.Fire(this.fireId,
                this.owner.targetSlots[this.order[next.index]]);

            next.index++;
            if (next.index == next.count)
            {
                this.owner.SetAiming(false);
                this.owner.SetSixHit(true);
            }
            else
            {
                this.owner.StartAim(this.owner.targetSlots[this.order[next.index]],
                    this.owner.졐());
                TimerManager.SetTimeOut(this.interval, next.Run, false);
            }
        }

        /// <summary>
        /// Requests six steps whatever the number of targets; BuildShotOrder repeats indices to
        /// fill them.
        /// </summary>
        public void Start()
        {
            this.fireStep.Invoke(0, 6);
        }

        /// <summary>
        /// Holds index and count for the timer callback, which takes no arguments.
        /// </summary>
        private sealed class NextShot
        {
            public DeadEyeBurst burst;
            public int index;
            public int count;

            public void Run()
            {
                this.burst.fireStep.Invoke(this.index, this.count);
            }
        }
    }
}
