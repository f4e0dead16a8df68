/// <summary>
/// Names of the UI atlases (and the normal font) that ResourceManager loads sprites from.
/// </summary>
public static class AtlasName
{
    public const string Common = "Common";
    public const string Common2 = "Common2";
    public const string Icon = "Icon";
    public const string Role = "Role";
    public const string Rune = "Rune";
    public const string SkillIcon = "SkillIcon";
    public const string Activity = "Activity";
    public const string Event = "Event";
    public const string Package = "Package";
    public const string Normal = "Normal";
}
