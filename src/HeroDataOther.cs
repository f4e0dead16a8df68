/// <summary>
/// Reviving only runs the base behaviour, which marks the hero alive.
/// </summary>
public class HeroDataOther : HeroData
{
    /// <summary>
    /// 复活
    /// </summary>
    public override void ReviveData()
    {
        base.ReviveData();
    }
}
