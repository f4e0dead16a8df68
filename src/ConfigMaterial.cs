/*
 * Declares the surface material row, with hit effect ranges and timing plus explosion, walk and
 * jump sound names. Its table is built with "ID" as the key name, not with the key field.
 */
using System;

[Serializable]
public class ConfigMaterialLine
{
    public string key;
    public int ID;
    public float HitEffectMin;
    public float HitEffectMax;
    public float HitEffectRange;
    public float HitEffectTime;
    public string ExpSound;
    public string WalkSound;
    public string JumpSound;
}

public class ConfigMaterial : ConfigBase<ConfigMaterialLine> {
    private ConfigMaterial() : base("ID")
    {
    }
}
