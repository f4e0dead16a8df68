/// <summary>
/// Robot table over ConfigRobotLine rows, built with the key name "ID".
/// </summary>
public class ConfigRobot : ConfigBase<ConfigRobotLine> {
    private ConfigRobot() : base("ID")
    {
    }
}
