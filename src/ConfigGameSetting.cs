/// <summary>
/// 游戏设置配置
/// </summary>
public class ConfigGameSetting : ConfigBase<ConfigGameSettingLine> {

    /// <summary>
    /// An empty key column is passed to the base.
    /// </summary>
    private ConfigGameSetting() : base("") { }
}
