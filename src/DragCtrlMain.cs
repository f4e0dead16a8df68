/*
 * Pulls a hero model unit toward a point for a limited time. DragByBullet or Drag arms the pull by
 * recording the target and restarting the m_tDragSpeed countdown. Update runs each frame and,
 * while time remains, moves the unit toward the target whenever it is within the bullet's
 * DamageMinDis. Leaving that range, or the timer running out, releases the unit. Init must be
 * called first, and Update reads m_curBulletCfg, so a bullet line has to be set, as DragByBullet
 * does. DragFinish restores the unit's drag status and jump lock and resets the countdown for the
 * next drag.
 */
using System;
using UnityEngine;

public class DragCtrlMain : IManager
{
    /// <summary>
    /// Length of one drag window in seconds; Drag, Reset and DragFinish copy it into m_tDragSpeed.
    /// </summary>
    private float m_dTime = 4f;
    private float m_dragSpeed = 9f;
    /// <summary>
    /// Picks Update's mode: true pulls at a fixed DragSpeed toward the stored point, false follows
    /// GetCenter and paces the pull to the time left.
    /// </summary>
    private bool m_speedDrag;
    /// <summary>
    /// Called every frame in timed mode to re-read the target, so it must be assigned before a drag
    /// with IsSpeedDrag false.
    /// </summary>
    public Func<Vector3> GetCenter;
    private HeroModelUnit m_modelUnit;
    private float m_tDragSpeed;
    private Vector3 m_dragPos = Vector3.zero;
    private bool m_isDrag;
    /// <summary>
    /// Set only after Update has actually applied the pull once; IsDrag reports this flag rather
    /// than m_isDrag.
    /// </summary>
    private bool m_isBeganDrag;
    private bool m_isDragDone;
    private Vector3 m_pushOffDir = Vector3.zero;
    private ConfigBulletLine m_curBulletCfg;
    private float m_speed_Y;
    private float m_acc_Y = 2f;
    private Vector3 m_offset = Vector3.zero;
    /// <summary>
    /// True while the jump lock is off, so "mainplayer_disable_jump" true is sent once per entry
    /// into range and not every frame.
    /// </summary>
    private bool m_isReleases = true;

    public void Init(HeroModelUnit modelUnit)
    {
        this.m_modelUnit = modelUnit;
    }

    public void DragByBullet(int bulletId, Vector3 centerPos)
    {
        // An active drag is finished first, so the unit's drag status and jump lock are restored
        // before the new bullet replaces m_curBulletCfg.
        if(this.IsDrag) {
            this.DragFinish();
        }
        this.m_curBulletCfg = ConfigManager.GetConfig<ConfigBullet>().GetLine(bulletId);
        this.Drag(centerPos);
    }

    public void Drag(Vector3 centerPos)
    {
        this.m_tDragSpeed = this.D_time;
        this.Drag(centerPos, this.DragSpeed, this.m_acc_Y, this.m_speed_Y);
    }

    /// <summary>
    /// Only stores the target and arms the drag; all movement happens in Update.
    /// </summary>
    public void Drag(Vector3 centerPos, float dragSpeed, float speedY = 0f, float accY = 0f)
    {
        this.m_dragPos = centerPos;
        this.m_isDragDone = false;
        this.m_isDrag = true;
    }

    public void Release()
    {
    }

    /// <summary>
    /// Clears the drag state without calling DragFinished on the unit or sending the jump event,
    /// unlike DragFinish.
    /// </summary>
    public void Reset()
    {
        this.m_speed_Y = 0f;
        this.m_pushOffDir = Vector3.zero;
        this.m_dragPos = Vector3.zero;
        this.m_isBeganDrag = false;
        this.m_isDrag = false;
        this.m_tDragSpeed = this.D_time;
    }

    public void Update()
    {
        if(!this.m_isDrag) {
            return;
        }
        if(this.m_tDragSpeed > 0f) {
            this.m_tDragSpeed -= Time.deltaTime;
            Vector3 position = this.m_modelUnit.position;
            // Clamps the target height into the unit's vertical span. Example: unit at y 0 with
            // height 2 and target at y 3 gives y 2.
            if(this.m_dragPos.y > this.m_modelUnit.position.y + this.m_modelUnit.height) {
                position.y = this.m_modelUnit.position.y + this.m_modelUnit.height;
            } else if(this.m_dragPos.y < this.m_modelUnit.position.y) {
                position.y = this.m_modelUnit.position.y;
            } else {
                position.y = this.m_dragPos.y;
            }
            // Range test on squared distances. Example: DamageMinDis 5, clamped point (0,2,0) and
            // target (3,3,4) give 9+1+16 = 26 > 25, so the unit is out of range.
            if((position - this.m_dragPos).sqrMagnitude > this.m_curBulletCfg.DamageMinDis * this.m_curBulletCfg.DamageMinDis) {
                // Out of range with no drag applied yet just waits, and the timer keeps running.
                // Otherwise the unit is released, but m_isDrag stays true, so the pull resumes if
                // it comes back into range before time runs out.
                if(!this.m_modelUnit.status.drag) {
                    return;
                }
                this.m_modelUnit.moveState = MoveActionState.None;
                this.m_modelUnit.status.drag = false;
                this.m_modelUnit.DragFinished();
                if(this.m_modelUnit.isHeroMain) {
                    GameDispatcher.Dispatch<bool>("mainplayer_disable_jump", false);
                }
                this.m_isReleases = true;
                return;
            } else {
                if(this.m_isReleases) {
                    if(this.m_modelUnit.isHeroMain) {
                        GameDispatcher.Dispatch<bool>("mainplayer_disable_jump", true);
                    }
                    this.m_isReleases = false;
                }
            }
            this.m_modelUnit.status.drag = true;
            this.m_isBeganDrag = true;
            if(this.m_speedDrag) {
                this.m_pushOffDir = this.m_dragPos - this.m_modelUnit.centerPos;
                this.m_pushOffDir.Normalize();
                this.m_offset = this.m_pushOffDir * this.DragSpeed * Time.deltaTime;
            } else if(this.m_tDragSpeed > 0f) {
                this.m_dragPos = this.GetCenter();
                this.m_pushOffDir = this.m_dragPos - this.m_modelUnit.centerPos;
                this.m_offset = this.m_pushOffDir.normalized * Mathf.Min(this.DragSpeed, this.m_pushOffDir.magnitude / this.m_tDragSpeed) * Time.deltaTime;
            }
            // The main hero's gravity is set to zero during the pull unless a forced move is
            // active.
            if(this.m_modelUnit.isHeroMain) {
                if(!((HeroModelUnitMain)this.m_modelUnit).hero.heroCtrl.IsForceMove()) {
                    ((HeroModelUnitMain)this.m_modelUnit).gravity.SetGravity(0f);
                }
            }
            if(this.m_offset != Vector3.zero) {
                if(this.m_modelUnit.isHeroMain) {
                    this.m_modelUnit.Move(this.m_offset, false);
                } else {
                    this.m_modelUnit.SetPosNow(this.m_offset + this.m_modelUnit.position);
                }
            }
        } else {
            // Timer expired: DragFinish runs only if a pull actually began, so a unit that never
            // came into range is not notified.
            this.m_isDrag = false;
            if(this.m_isBeganDrag) {
                this.DragFinish();
            }
        }
    }

    public bool IsDrag
    {
        get
        {
            return this.m_isBeganDrag;
        }
    }

    public float DragSpeed
    {
        get
        {
            return this.m_dragSpeed;
        }
        set
        {
            this.m_dragSpeed = value;
        }
    }

    public float D_time
    {
        get
        {
            return this.m_dTime;
        }
        set
        {
            this.m_dTime = value;
        }
    }

    public bool IsSpeedDrag
    {
        get
        {
            return this.m_speedDrag;
        }
        set
        {
            this.m_speedDrag = value;
        }
    }

    /// <summary>
    /// Main heroes also have their move and look restrictions removed here, but only in timed mode.
    /// </summary>
    public void DragFinish()
    {
        this.m_isBeganDrag = false;
        this.m_isDrag = false;
        this.m_modelUnit.moveState = MoveActionState.None;
        this.m_modelUnit.status.drag = false;
        this.m_modelUnit.DragFinished();
        if(this.m_modelUnit.isHeroMain) {
            GameDispatcher.Dispatch<bool>("mainplayer_disable_jump", false);
            if(!this.m_speedDrag) {
                ((HeroMain)this.m_modelUnit.hero).DelForbidMove();
                ((HeroMain)this.m_modelUnit.hero).DelForbidLookLeftRight();
            }
        }
        this.m_isReleases = true;
        this.m_tDragSpeed = this.D_time;
    }
}
