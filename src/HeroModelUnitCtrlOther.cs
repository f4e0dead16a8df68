/*
 * Drives the model of a hero that is not locally controlled. Init builds jump, hit-back and drag
 * sub-controllers, registers them with m_im and subscribes to drag and car-move events that
 * Release removes. Car offsets move the hero only while it is on a car. A hook only plays the
 * "behook" animation. The Angel subclass adds a fly controller that is finished on death or
 * ClearState.
 */
using UnityEngine;

public class HeroModelUnitCtrlOther : HeroModelUnitCtrl {
    protected JumpCtrlOther m_jumpCtrl;
    protected HitBackCtrlOther m_hitBackCtrl;
    protected DragCtrlOther m_dragCtrl;
    

    public override void Init(HeroBase hero, HeroModelUnit unit) {
        base.Init(hero, unit);
        m_jumpCtrl = new JumpCtrlOther();
        m_jumpCtrl.Init(modelUnit);
        m_im.Register(m_jumpCtrl);
        m_hitBackCtrl = new HitBackCtrlOther();
        m_hitBackCtrl.Init(modelUnit);
        m_im.Register(m_hitBackCtrl);
        m_dragCtrl = new DragCtrlOther();
        m_dragCtrl.Init(modelUnit);
        m_im.Register(m_dragCtrl);

        GameDispatcher.AddEventListener<int, Vector3>("mainplayer_Drag", OnDragByHitInfo);
        GameDispatcher.AddEventListener<Vector3>("car_move_position", CarMove);
    }

    public override void Release() {
        base.Release();
        GameDispatcher.RemoveEventListener<int, Vector3>("mainplayer_Drag", OnDragByHitInfo);
        GameDispatcher.RemoveEventListener<Vector3>("car_move_position", CarMove);
    }

    /// <summary>
    /// Adds the car's offset straight to the current position through SetPosNow, only while IsOnCar
    /// holds.
    /// </summary>
    private void CarMove(Vector3 newPosOffset) {
        if (InOnCar())
            m_modelUnit.SetPosNow(newPosOffset + m_modelUnit.position);
    }

    private bool InOnCar() {
        return IsOnCar();
    }

    private void OnDragByHitInfo(int enitityId, Vector3 fullHitOffset) {
    }

    public void Jump() {
        m_jumpCtrl.Jump();
    }

    public virtual void Die() {
    }

    protected HeroModelUnitOther modelUnit {
        get {
            return m_modelUnit as HeroModelUnitOther;
        }
    }

    public override void DealHook(HeroBase hero) {
        base.DealHook(hero);

        // The "behook" flag turns on 0.5 s after the hook and off 0.5 s later, with no movement
        // applied.
        TimerManager.SetTimeOut(0.5f, () => {
            modelUnit.aniCtrl.SetBool("behook", true);

            TimerManager.SetTimeOut(0.5f, () => {
                modelUnit.aniCtrl.SetBool("behook", false);
            });
        });
    }
}

public class HeroModelUnitCtrlOtherAngel : HeroModelUnitCtrlOther {
    HeroOtherAngel heroAngel;
    AngelFlyCtrl m_angelFlyCtrl;

    /// <summary>
    /// heroAngel stays null if the hero is not a HeroOtherAngel; the fly controller is registered
    /// after the base controllers.
    /// </summary>
    public override void Init(HeroBase hero, HeroModelUnit modelUnit) {
        base.Init(hero, modelUnit);

        heroAngel = hero as HeroOtherAngel;

        m_angelFlyCtrl = new AngelFlyCtrl();
        m_angelFlyCtrl.Init(modelUnit);
        m_im.Register(m_angelFlyCtrl);
    }

    /// <summary>
    /// The base Die is empty, so this only finishes any flight with FlyFinish(true).
    /// </summary>
    public override void Die() {
        base.Die();
        if (angelFlyCtrl.IsFlying)
            angelFlyCtrl.FlyFinish(true);
    }

    public override void ClearState() {
        if (angelFlyCtrl.IsFlying)
            angelFlyCtrl.FlyFinish(true);
    }

    public AngelFlyCtrl angelFlyCtrl {
        get {
            return m_angelFlyCtrl;
        }
    }
}
