namespace 졟
{
    /// <summary>
    /// The third-person camera modes as the spectator input code names them (see
    /// ET.Client.SceneCameraMode_HeroMain).
    /// </summary>
    public class 졟젱 : SceneCameraModeBase
    {
    }
}
