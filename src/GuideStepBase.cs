using UnityEngine;

/// <summary>
/// Guide step base under the names the panel steps use (Set, Dispose, annotation, Flagging,
/// GetCanvas); the runner is GameLogic.GuideStep.
/// </summary>
internal abstract class GuideStepBase : GameLogic.GuideStep
{
    protected abstract void Set();

    protected abstract void Dispose();

    protected override void OnStart()
    {
        Set();
    }

    protected override void OnEnd()
    {
        Dispose();
    }

    /// <summary>The step's config line; null once the step has ended.</summary>
    protected ConfigGuideLine annotation
    {
        get { return m_line; }
    }

    /// <summary>Completes the step.</summary>
    protected void Flagging()
    {
        Complete();
    }

    /// <summary>The UI object named by the step's Target.</summary>
    protected Transform GetCanvas()
    {
        return FindTarget();
    }
}
