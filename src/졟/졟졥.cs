namespace 졟
{
    /// <summary>
    /// A scene camera mode as the skill code names it (see SceneCameraOtherSkillMode).
    /// </summary>
    public class 졟졥 : SceneCameraModeBase
    {
    }
}
