/*
 * The local player's Genji, adding wall climbing and sword dragging on top of HeroMain. Init
 * builds a GenjiClimbSkill for this hero. Each Update runs the base update and then the climb
 * update. Collider hits go to the climb skill unless the sword-storm action is running. The sword
 * and storm skills are looked up in skillMgr on first use and cached. draggingObject exposes the
 * jitter controller's dragged object only while the sword action is swinging.
 */
using UnityEngine;

class HeroMainGenji : HeroMain, IBeDraggable, IClimbable
{
    GenjiClimbSkill climbSkill = null;
    SwordSkill mSword;
    private SwordSkill sword
    {
        get
        {
            if (mSword == null)
            {
                // The lookup is retried on each read while it returns null, so a skill registered
                // later is still found.
                mSword = skillMgr.GetSkill<SwordSkill>();
            }
            return mSword;
        }
        set { mSword = value; }
    }
    StormOfSwordsSkill mStrom;
    private StormOfSwordsSkill storm
    {
        get
        {
            return mStrom ?? (mStrom = skillMgr.GetSkill<StormOfSwordsSkill>());
        }
        set { mStrom = value; }
    }
    public override void ShowModelUnitFV()
    {
        if (ExtendFuncHelper.IsNullOrEmpty(modelFV))
        {
            return;
        }
        unitMgr.ShowModelUnit<HeroModelUnitMainGenji>(modelFV);
    }

    public override void Init(HeroInitParam param)
    {
        climbSkill = new GenjiClimbSkill(this);
        base.Init(param);
        rCtrl = new JitterController() { maxForce = 4f, curForce = 2 };
    }

    public void OnControllerColliderHit(ControllerColliderHit hit)
    {
        if (!storm.action.IsRuning())
            climbSkill.OnControllerColliderHit(hit);
    }

    public bool shuriken = false;

    //是否在掩体中
    public bool shield = false;

    public bool Block = false;

    public bool isLaser = false;

    private JitterController rCtrl;

    /// <summary>The dragon sword, the sword (R) and the sword storm (Q) are running.</summary>
    public bool isSwingingExSword = false;
    public bool isR_Start = false;
    public bool isQ_Start = false;
    public bool 졠졉 { get { return isSwingingExSword; } set { isSwingingExSword = value; } }
    public bool 졠졍 { get { return isR_Start; } set { isR_Start = value; } }
    public bool 졠졨 { get { return isQ_Start; } set { isQ_Start = value; } }
    public bool 졠졅 { get { return isQ_Start; } set { isQ_Start = value; } }

    public override void Update()
    {
        base.Update();
        climbSkill.Update();
    }

    public override void Proto_Revive(HeroReviveParam a)
    {
        base.Proto_Revive(a);
        // Reviving clears the combat flags and resets the animator's sword bool to false.
        shuriken = false;
        shield = false;
        Block = false;
        modelUnit.aniCtrl.SetBool("sword", false);
    }

    public override HeroBase draggingObject
    {
        get
        {
            if (sword != null && sword.action.status == EActionStatus.Swinging)
            {
                return rCtrl.dragObj;
            }
            return null;
        }
    }
}
