/// <summary>
/// Making heroes and servants, under the name the battle entry code (WorldManager) uses.
/// </summary>
public partial class GameUtil
{
    internal static T 졶<T>(p_fight_role data) where T : HeroBase, new()
    {
        return GenerateHero<T>(data);
    }

    internal static T 졶<T>(p_special_actor_toc data) where T : Servant, new()
    {
        return GenerateServant<T>(data);
    }
}
