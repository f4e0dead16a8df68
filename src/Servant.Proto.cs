/// <summary>
/// The servant messages as the battle entry code (WorldManager) hands them on.
/// </summary>
public partial class Servant
{
    internal void 졶(p_special_actor_toc actor) { OnServantInfo(actor); }

    internal void 졶(ServantDieParam param) { Behit(param); }
}
