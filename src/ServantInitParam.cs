/// <summary>
/// What a servant (a hero's summoned unit) is made from: the server's actor data and its config.
/// </summary>
public struct ServantInitParam
{
    internal p_special_actor_toc protoServant;
    public ConfigHeroLine servantCfg;
}
