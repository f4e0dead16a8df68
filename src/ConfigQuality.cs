/// <summary>
/// Quality table over ConfigQualityLine rows, adding only a private constructor.
/// </summary>
public class ConfigQuality : ConfigBase<ConfigQualityLine> {
    private ConfigQuality() : base("")
    {
    }
}
