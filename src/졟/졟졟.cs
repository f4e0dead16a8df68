namespace 졟
{
    /// <summary>
    /// The battle's scene camera as the battle entry code makes it (see CameraManager).
    /// </summary>
    public class 졟졟 : CameraManager
    {
    }
}
