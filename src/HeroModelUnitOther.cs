/*
 * Base model for heroes that are not driven locally; most behaviour hooks are empty virtuals for
 * subclasses to fill. It adds a sphere-cast check for standing on a car. Its position and rotation
 * tweeners are stopped whenever the model is deactivated. Switching the view on reapplies the
 * stance and the idle animation. status exposes the base status as HeroStatusOther.
 */
using UnityEngine;

public class HeroModelUnitOther : HeroModelUnit
{
    protected PosTweener m_posTweener;
	protected global::졶.RotTweener m_rotTweener;

    protected override void InitMgr(HeroModelUnitInitParam param)
    {
        base.InitMgr(param);
    }

    virtual public void AddCollider(Collider col)
    {
    }

    virtual public void Behit(HeroBeHitParam param)
    {
    }

    virtual public void Crouch()
    {
    }

    virtual public void Stand()
    {
    }

    virtual public void Die(HeroDieParam param)
    {
    }

    virtual public void Revive()
    {
    }

    virtual public void PlayMoveOrStandAni(Vector3 targetPos, Vector3 prePos)
    {
    }

    virtual public void PlayMoveAni(bool isMove)
    {
    }

    /// <summary>
    /// True when a downward sphere cast from just above the feet hits the car layer within
    /// MIN_JET_DETECT_HEIGHT, not merely within MAX_JET_DETECT_HEIGHT.
    /// </summary>
    public bool IsOnCar()
    {
        RaycastHit hit;
        var rad = 0.55f;
        // The cast starts one radius above position, so the bottom of the sphere starts level with
        // the feet and hit.distance is measured from there.
        Vector3 ori = position + Vector3.up * rad;
        if (Physics.SphereCast(ori, rad, -Vector3.up, out hit, MAX_JET_DETECT_HEIGHT, Constant.CarMask))
        {
            if (hit.distance <= MIN_JET_DETECT_HEIGHT) //注意offset有一定的偏差,和SphereCast的起始位置有关
                return true;
        }
        return false;
    }
    #region
    override public bool active
    {
        get { return base.active; }
        set
        {
            // Tweeners are stopped only on deactivation, so none keeps moving a hidden model.
            if (!value)
            {
                if (m_posTweener != null)
                    m_posTweener.Stop();
                if (m_rotTweener != null)
                    m_rotTweener.Stop();
            }
            base.active = value;
        }
    }

    virtual public void SwitchViewOn()
    {
        // standOrCrouch being true means stand; the movement animation is then switched off.
        if (status.standOrCrouch)
            Stand();
        else
            Crouch();

        PlayMoveAni(false);
    }

    virtual public void SwitchViewOff()
    {
    }

    public HeroStatusOther status
    {
        get { return base.m_status as HeroStatusOther; }
    }

    virtual public float TargetPitch
    {
        get { return 0; }
    }
    #endregion
}
