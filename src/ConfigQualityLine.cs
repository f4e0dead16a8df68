using System;

/// <summary>
/// Serializable: renaming a field changes the name it is stored under.
/// </summary>
[Serializable]
public class ConfigQualityLine
{
    public float CullDisFar;
    public float CullDisPlayer;
    public float CullDisBuilding;
    public float CullDisSceneEffect;
    public float CullDisBattleEffect;
    public float CullDisSkyBox;
    public int LowBoneWeightDis;
    public int UseOcclusion;
}
