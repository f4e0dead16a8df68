/// <summary>
/// A servant's end as the server reports it (the message is kept under the name the battle entry code sets).
/// </summary>
public struct ServantDieParam
{
    internal toc_fight_special_actor_die 졵정;
}
