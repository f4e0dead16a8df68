/*
 * Decodes a player err_msg message: three length-prefixed strings in the order proto_type,
 * proto_key and err_msg, then the int err_code and sid.
 */
using System.IO;

class toc_player_err_msg : toc_base
{
    public string proto_type;
    public string proto_key;
    public string err_msg;
    public int err_code;

    public override string Typ{ get { return "player"; } }
    public override string Key { get { return "err_msg"; } }
    public override string Name { get { return "toc_player_err_msg"; } }
    public override int Id { get { return 131075; } }

    public override void Load(System.IO.BinaryReader br)
    {
        this.proto_type = toc_base.LoadString(br);
        this.proto_key = toc_base.LoadString(br);
        this.err_msg = toc_base.LoadString(br);
        // err_code is read as a signed 32-bit value, so negative codes arrive intact.
        this.err_code = br.ReadInt32();
        this.sid = br.ReadUInt32();
    }
}
