namespace CameraSystem
{
    /// <summary>
    /// The local player's camera as the camera target filters reach it: the battle's scene camera.
    /// </summary>
    internal static class MainCamera
    {
        public static CameraManager singleton
        {
            get { return CameraManager.singleton; }
        }
    }
}
