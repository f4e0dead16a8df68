/*
 * Drives a non-local hero model with FV sub-controllers: jump, hit-back and drag are built and
 * registered with m_im in Init. The drag event is subscribed there and removed in Release.
 * moveSpeed reports the speed stored on the HeroOther instead of a local calculation. The Angel
 * subclass adds a fly controller that is finished on death or ClearState.
 */
using UnityEngine;

public class HeroModelUnitCtrlOtherFV : HeroModelUnitCtrl {
    HeroOther m_heroOther;
    protected JumpCtrlOtherFV m_jumpCtrl;
    protected HitBackCtrlOtherFV m_hitBackCtrl;
    protected DragCtrlOtherFV m_dragCtrl;

    public override void Init(HeroBase hero, HeroModelUnit unit) {
        base.Init(hero, unit);
        // Reading moveSpeed needs this cast to succeed; if the hero is not a HeroOther,
        // m_heroOther is null and the getter throws a NullReferenceException.
        m_heroOther = hero as HeroOther;
        m_jumpCtrl = new JumpCtrlOtherFV();
        m_jumpCtrl.Init(modelUnit);
        m_im.Register(m_jumpCtrl);
        m_hitBackCtrl = new HitBackCtrlOtherFV();
        m_hitBackCtrl.Init(modelUnit);
        m_im.Register(m_hitBackCtrl);
        m_dragCtrl = new DragCtrlOtherFV();
        m_dragCtrl.Init(modelUnit);
        m_im.Register(m_dragCtrl);

        GameDispatcher.AddEventListener<int, Vector3>("mainplayer_Drag", OnDragByHitInfo);
    }

    public override void Release() {
        base.Release();
        GameDispatcher.RemoveEventListener<int, Vector3>("mainplayer_Drag", OnDragByHitInfo);
    }

    private void OnDragByHitInfo(int enitityId, Vector3 fullHitOffset) {
    }

    public void Jump() {
        m_jumpCtrl.Jump();
    }

    public virtual void Die() {
    }

    protected HeroModelUnitOtherFV modelUnit {
        get {
            return m_modelUnit as HeroModelUnitOtherFV;
        }
    }

    public override float moveSpeed {
        get {
            // Returns clientMoveSpeed from the hero object; this class does not compute or store
            // it.
            return m_heroOther.clientMoveSpeed;
        }
    }
}

public class HeroModelUnitCtrlOtherFVAngel : HeroModelUnitCtrlOtherFV {
    HeroOtherAngel heroAngel;
    AngelFlyCtrl m_angelFlyCtrl;

    /// <summary>
    /// heroAngel stays null if the hero is not a HeroOtherAngel. The fly controller is set up after
    /// the base controllers.
    /// </summary>
    public override void Init(HeroBase hero, HeroModelUnit modelUnit) {
        base.Init(hero, modelUnit);

        heroAngel = hero as HeroOtherAngel;

        m_angelFlyCtrl = new AngelFlyCtrl();
        m_angelFlyCtrl.Init(modelUnit);
        m_im.Register(m_angelFlyCtrl);
    }

    /// <summary>
    /// The base Die is empty, so death only finishes any flight with FlyFinish(true), the same as
    /// ClearState.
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
