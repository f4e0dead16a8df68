namespace Client
{
    /// <summary>
    /// The local player's view as the lock-target code reaches it: the battle's scene camera
    /// (position, eye slot, camera).
    /// </summary>
    internal static class ClientMain
    {
        public static CameraManager singleton
        {
            get { return CameraManager.singleton; }
        }
    }
}
