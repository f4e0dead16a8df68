/*
 * Decodes the login verify reply: a uid string, then a UInt16-counted list of roles, each read as
 * a long id, a name string and an int level, then sid.
 */
using System.IO;

class toc_login_verify : toc_base
{
    public class RoleInfo
    {
        public long id;
        public string name;
        public int level;
    }

    public string uid;
    public toc_login_verify.RoleInfo[] list;

    public override string Typ{ get { return "login"; } }
    public override string Key { get { return "verify"; } }
    public override string Name { get { return "toc_login_verify"; } }
    public override int Id { get { return 65541; } }

    public override void Load(System.IO.BinaryReader br)
    {
        this.uid = toc_base.LoadString(br);
        // A count of 0 yields an empty array, never null; for example, prefix bytes 02 00 mean two
        // RoleInfo records follow, since BinaryReader reads little-endian.
        int len = (int)br.ReadUInt16();
        toc_login_verify.RoleInfo[] array = new toc_login_verify.RoleInfo[len];
        for (int i = 0; i < len; i++)
        {
            toc_login_verify.RoleInfo roleInfo = new toc_login_verify.RoleInfo();
            roleInfo.id = br.ReadInt64();
            roleInfo.name = toc_base.LoadString(br);
            roleInfo.level = br.ReadInt32();
            array[i] = roleInfo;
        }
        this.list = array;
        this.sid = br.ReadUInt32();
    }
}
