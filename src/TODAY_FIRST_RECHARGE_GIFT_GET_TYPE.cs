/// <summary>
/// State of today's first-recharge gift (toc_player_first_recharge_data.tag): not recharged yet,
/// gift to get, gift got.
/// </summary>
public enum TODAY_FIRST_RECHARGE_GIFT_GET_TYPE
{
    NOT_RECHARGE,
    NOT_GET_GIFT,
    GETTED_GIFT,
}
