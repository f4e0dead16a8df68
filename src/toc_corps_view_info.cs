using System.IO;

/// <summary>
/// Server reply corps.view_info: the fields in wire order, then sid.
/// </summary>
public class toc_corps_view_info : toc_base
{
    public class manager
    {
        public long id;
        public string member_name;
        public int level;
        public int honor;
        public int icon;
        public int member_type;
        public int sex;
    }

    public long corps_id;
    public string corps_name;
    public int level;
    public int tribute;
    public int fighting;
    public int member_cnt;
    public int max_member;
    public int logo_pannel;
    public int logo_icon;
    public int logo_color;
    public string notice;
    public manager[] managers;

    public override string Typ { get { return "corps"; } }
    public override string Key { get { return "view_info"; } }
    public override string Name { get { return "toc_corps_view_info"; } }
    public override int Id { get { return 458833; } }

    /// <summary>
    /// Fields are read in declaration order, with sid last. Strings go through LoadString, so their
    /// byte length depends on the payload.
    /// </summary>
    public override void Load(BinaryReader br)
    {
        corps_id = br.ReadInt64();
        corps_name = LoadString(br);
        level = br.ReadInt32();
        tribute = br.ReadInt32();
        fighting = br.ReadInt32();
        member_cnt = br.ReadInt32();
        max_member = br.ReadInt32();
        logo_pannel = br.ReadInt32();
        logo_icon = br.ReadInt32();
        logo_color = br.ReadInt32();
        notice = LoadString(br);
        {
            // A UInt16 count prefixes the managers, allowing 0 to 65535 entries. A count of 0
            // yields an empty array, never null.
            int n1 = br.ReadUInt16();
            manager[] ary1 = new manager[n1];
            for (int i1 = 0; i1 < n1; i1++)
            {
                // Each manager is read as an Int64 id, a string, then five Int32, in this order.
                manager item2 = new manager();
                item2.id = br.ReadInt64();
                item2.member_name = LoadString(br);
                item2.level = br.ReadInt32();
                item2.honor = br.ReadInt32();
                item2.icon = br.ReadInt32();
                item2.member_type = br.ReadInt32();
                item2.sex = br.ReadInt32();
                ary1[i1] = item2;
            }
            managers = ary1;
        }
        sid = br.ReadUInt32();
    }
}
