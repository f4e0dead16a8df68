/// <summary>
/// One mode of a grouped recharge pack in PanelRecharge's confirm view: the pack id, how many are
/// bought and the free vouchers it adds.
/// </summary>
public class RechargeRenderData
{
    public int id;
    public int num;
    public int free;
}
