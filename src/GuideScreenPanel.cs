/*
 * Guide step whose Set, Dispose and Update all leave everything unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

internal class GuideScreenPanel : GuideStepBase {
    protected override void Set()
    {

    }

    protected override void Dispose()
    {
    }

    protected override void Update()
    {
    }
}
