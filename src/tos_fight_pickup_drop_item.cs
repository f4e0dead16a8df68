using System.IO;

/// <summary>
/// Request fight.pickup_drop_item: the fields in wire order, then sid.
/// </summary>
public class tos_fight_pickup_drop_item : tos_base
{
    public int uid;

    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "pickup_drop_item"; } }
    public override string Name { get { return "tos_fight_pickup_drop_item"; } }
    public override int Id { get { return 262360; } }

    public override void Save(BinaryWriter bw)
    {
        bw.Write(uid);
        bw.Write(sid);
    }
}
