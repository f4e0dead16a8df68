/// <summary>
/// Provides four static p_item values, each built once with a fixed uid and item_id pair, for
/// shared use wherever they are referenced.
/// </summary>
public class FakeItem
{
    public static p_item EVENTCOIN_002 = new p_item { uid = 900000001, item_id = 5052 };
    public static p_item HERO_SOUL = new p_item { uid = 900000002, item_id = 5204 };
    public static p_item SKIN_SOUL = new p_item { uid = 900000003, item_id = 5205 };
    public static p_item WEAPON_SKIN_SOUL = new p_item { uid = 900000004, item_id = 5207 };
}
