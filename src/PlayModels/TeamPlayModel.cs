/*
 * Declares TeamPlayModel, which adds nothing to BasePlayModel's behaviour.
 */
namespace PlayModels
{

    internal class TeamPlayModel : BasePlayModel
    {
    }
}
