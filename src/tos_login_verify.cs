/*
 * Encodes the login verify request: four strings and an int in declared order, then other_info
 * flattened to one string by CJsonHelper.Save, then sid.
 */
using System.IO;

class tos_login_verify : tos_base
{
    public string sdkplat;
    public int platform;
    public string ext_info;
    public string plat_uid;
    public string account;
    public CDict other_info;

    public override string Typ{ get { return "login"; } }
    public override string Key { get { return "verify"; } }
    public override string Name { get { return "tos_login_verify"; } }
    public override int Id { get { return 65541; } }

    public override void Save(System.IO.BinaryWriter bw)
    {
        tos_base.SaveString(bw, this.sdkplat);
        // platform is written as a 4-byte little-endian int between sdkplat and ext_info, and the
        // receiver depends on this exact order.
        bw.Write(this.platform);
        tos_base.SaveString(bw, this.ext_info);
        tos_base.SaveString(bw, this.plat_uid);
        tos_base.SaveString(bw, this.account);
        tos_base.SaveString(bw, CJsonHelper.Save(this.other_info));
        bw.Write(this.sid);
    }
}
