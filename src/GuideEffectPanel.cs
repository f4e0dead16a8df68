/*
 * Shows a UI effect for a guide step on the canvas from GetCanvas, using the annotation's body,
 * time and position. If there is no canvas when Set runs, Update retries every frame until one
 * appears. Dispose destroys the effect.
 */
using UnityEngine;
using UnityEngine.UI;

internal class GuideEffectPanel : GuideStepBase {
    UIEffect effect;
    Transform panel;
    protected override void Set() {
        panel = GetCanvas();
        if (panel != null) {
            // A negative annotation time is clamped by Mathf.Max, so -2 becomes 0.
            effect = UIEffect.ShowEffect(panel,
                              annotation.Body,
                              Mathf.Max(0f, annotation.Time),
                              annotation.Position, true
                             );
        }
    }
    protected override void Dispose() {
        if (effect != null)
            effect.Destroy();
        effect = null;
    }

    protected override void Update() {
        if (panel == null) {
            panel = GetCanvas();
            if (panel != null) {
                effect = UIEffect.ShowEffect(panel,
                                  annotation.Body,
                                  Mathf.Max(0f, annotation.Time),
                                  annotation.Position, true
                                 );
            }
        }
    }
}
