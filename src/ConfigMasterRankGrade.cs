/// <summary>
/// Rows are keyed by Id, one per grade from 1.
/// </summary>
public class ConfigMasterRankGrade : ConfigBase<ConfigMasterRankGradeLine>
{
    private ConfigMasterRankGrade() : base("Id")
    {
    }
}
