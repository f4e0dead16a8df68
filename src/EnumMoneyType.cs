/// <summary>
/// Money kinds, named as the config tables write them (upper case); NONE is the default.
/// </summary>
public enum EnumMoneyType
{
    NONE,
    COIN,
    DIAMOND,
    VOUNCH,
    MEDAL,
    CASH,
    HERO_SOUL,
    SKIN_SOUL,
    WEAPON_SKIN_SOUL,
    RUNE_CHIP,
    CORPS_COIN,
    ACTIVE_COIN,
    SHAREDCOIN,
    CRYSTAL,
    QUIZ,
    EVENTCOIN_002,
    NON_SALE,
}
