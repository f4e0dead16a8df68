/*
 * Encodes the get_name request, whose body is only sid; its Id, 65540, equals the Id of
 * toc_login_get_name.
 */
using System.IO;

class tos_login_get_name : tos_base
{

    public override string Typ{ get { return "login"; } }
    public override string Key { get { return "get_name"; } }
    public override string Name { get { return "tos_login_get_name"; } }
    public override int Id { get { return 65540; } }

    public override void Save(System.IO.BinaryWriter bw)
    {
        bw.Write(this.sid);
    }
}
