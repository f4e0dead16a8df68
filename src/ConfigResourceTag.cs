/// <summary>
/// Resource tag table over ConfigResourceTagLine rows, adding only a private constructor.
/// </summary>
public class ConfigResourceTag : ConfigBase<ConfigResourceTagLine> {
    private ConfigResourceTag() : base("")
    {
    }
}
