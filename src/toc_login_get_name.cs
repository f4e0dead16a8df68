/*
 * Decodes the login get_name reply: a length-prefixed UTF-8 name, then the uint sid, and Load must
 * read them in that order.
 */
using System.IO;

class toc_login_get_name : toc_base
{
    public string name;

    public override string Typ{ get { return "login"; } }
    public override string Key { get { return "get_name"; } }
    public override string Name { get { return "toc_login_get_name"; } }
    public override int Id { get { return 65540; } }

    public override void Load(System.IO.BinaryReader br)
    {
        this.name = toc_base.LoadString(br);
        this.sid = br.ReadUInt32();
    }
}
