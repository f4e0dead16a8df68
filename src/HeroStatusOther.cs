/// <summary>
/// Status type for other heroes; it adds nothing to HeroStatus.
/// </summary>
public class HeroStatusOther : HeroStatus
{
}
