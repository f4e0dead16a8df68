using System.IO;

/// <summary>
/// Request corps.search_name: the fields in wire order, then sid.
/// </summary>
public class tos_corps_search_name : tos_base
{
    public string corps_name;
    public int type;
    public long corps_id;

    public override string Typ { get { return "corps"; } }
    public override string Key { get { return "search_name"; } }
    public override string Name { get { return "tos_corps_search_name"; } }
    public override int Id { get { return 458835; } }

    public override void Save(BinaryWriter bw)
    {
        // The name goes first through SaveString, then 4 bytes of type and 8 bytes of corps_id,
        // then sid.
        SaveString(bw, corps_name);
        bw.Write(type);
        bw.Write(corps_id);
        bw.Write(sid);
    }
}
