using System.IO;

/// <summary>
/// Server reply corps.donate_info: the fields in wire order, then sid.
/// </summary>
public class toc_corps_donate_info : toc_base
{
    public int donated_coin;
    public int donated_diamond;
    public int next_diamond_id;

    public override string Typ { get { return "corps"; } }
    public override string Key { get { return "donate_info"; } }
    public override string Name { get { return "toc_corps_donate_info"; } }
    public override int Id { get { return 458819; } }

    /// <summary>
    /// Reads 16 bytes: three Int32, then the UInt32 sid. The order must match the sender's, or
    /// every value shifts.
    /// </summary>
    public override void Load(BinaryReader br)
    {
        donated_coin = br.ReadInt32();
        donated_diamond = br.ReadInt32();
        next_diamond_id = br.ReadInt32();
        sid = br.ReadUInt32();
    }
}
