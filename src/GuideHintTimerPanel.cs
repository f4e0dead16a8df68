/*
 * Calls Flagging once a collider whose root object is named annotation.Target lies within one unit
 * of the hero model's position. Update does nothing until Set has run and the hero chain is
 * non-null.
 */
using UnityEngine;

internal class GuideHintTimerPanel : GuideStepBase {
    const float CheckTimeInteval = 0f;
    const float CheckRange = 1f;
    bool started;
    float checkTimeStamp;
    protected override void Set() {
        checkTimeStamp = Time.time + CheckTimeInteval;
        started = true;
    }
    protected override void Dispose() {
        started = false;
    }

    protected override void Update() {
        if (!started
            || HeroMain.singleton == null
            || HeroMain.singleton.modelUnit == null
            || HeroMain.singleton.modelUnit.transform == null)
            return;
        if (Time.time < checkTimeStamp)
            return;
        // The interval is 0, so the stamp never moves and the sphere test runs on every Update.
        checkTimeStamp += CheckTimeInteval;
        var cols = Physics.OverlapSphere(HeroMain.singleton.modelUnit.position, CheckRange);
        foreach (var col in cols) {
            if (col.transform.root.name == annotation.Target) {
                Flagging();
                return;
            }
        }
    }
}
