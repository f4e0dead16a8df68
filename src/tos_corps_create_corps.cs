/*
 * Encodes a corps creation request: the name through tos_base.SaveString, four Int32 values of 4
 * little-endian bytes each, then the inherited sid last.
 */
using System.IO;

class tos_corps_create_corps: tos_base{
    public override string Typ{
        get { return "corps"; } 
    }
    public override string Key{
        get { return "create_corps"; } 
    }
    public override string Name{
        get { return "tos_corps_create_corps"; } 
    }
    public override int Id{
        get { return 458753; } 
    }
    public string corps_name;
    public int pannel;
    public int icon;
    public int color;
    public int money_type;

    /// <summary>
    /// Write order is the wire layout; the receiver reads fields by position, so reordering these
    /// calls would change the meaning of every value.
    /// </summary>
    public override void Save(System.IO.BinaryWriter bw){
        tos_base.SaveString(bw, corps_name);
        bw.Write(pannel);
        bw.Write(icon);
        bw.Write(color);
        bw.Write(money_type);
        bw.Write(sid);
    }
}
