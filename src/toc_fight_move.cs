using System.IO;

/// <summary>
/// Server reply fight.move: the fields in wire order, then from and msgId, then sid.
/// </summary>
public class toc_fight_move : toc_fight_base
{
    public short[] pos;
    public short angleY;
    public short anglePitch;
    public int time;
    public int moveState;
    public int moveSpeed;

    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "move"; } }
    public override string Name { get { return "toc_fight_move"; } }
    public override int Id { get { return 262146; } }

    public override void Load(BinaryReader br)
    {
        {
            // pos is a UInt16 count followed by that many Int16. Three coordinates take 2 + 3×2 =
            // 8 bytes, and a count of 0 gives an empty array.
            int n1 = br.ReadUInt16();
            short[] ary1 = new short[n1];
            for (int i1 = 0; i1 < n1; i1++)
            {
                ary1[i1] = br.ReadInt16();
            }
            pos = ary1;
        }
        angleY = br.ReadInt16();
        anglePitch = br.ReadInt16();
        time = br.ReadInt32();
        moveState = br.ReadInt32();
        moveSpeed = br.ReadInt32();
        from = br.ReadInt32();
        msgId = br.ReadUInt32();
        sid = br.ReadUInt32();
    }
}
