/// <summary>
/// 路西奥其他角色
/// </summary>
public class HeroOtherLucio : HeroOther
{
    /// <summary>
    /// Shows other players' third-person model with the Lucio TV unit type, and returns without
    /// showing anything when modelTV.IsNullOrEmpty() is true.
    /// </summary>
    public override void ShowModelUnitTV()
    {
        if (modelTV.IsNullOrEmpty())
        {
            return;
        }

        unitMgr.ShowModelUnit<HeroModelUnitOtherTVLucio>(modelTV);
    }
}
