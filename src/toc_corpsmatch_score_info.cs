using System.IO;

/// <summary>
/// Server reply corpsmatch.score_info: the fields in wire order, then sid.
/// </summary>
public class toc_corpsmatch_score_info : toc_base
{
    public int corps_score;
    public int player_score;
    public int remain_rounds;

    public override string Typ { get { return "corpsmatch"; } }
    public override string Key { get { return "score_info"; } }
    public override string Name { get { return "toc_corpsmatch_score_info"; } }
    public override int Id { get { return 524315; } }

    /// <summary>
    /// Reads 16 bytes: three Int32, then the UInt32 sid, in the server's order.
    /// </summary>
    public override void Load(BinaryReader br)
    {
        corps_score = br.ReadInt32();
        player_score = br.ReadInt32();
        remain_rounds = br.ReadInt32();
        sid = br.ReadUInt32();
    }
}
