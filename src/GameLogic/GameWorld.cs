namespace GameLogic
{
    /// <summary>
    /// The battle world as the guide and network code reach it: the main player's hero, and a
    /// reconnect to the server.
    /// </summary>
    public static class GameWorld
    {
        /// <summary>The main player's hero; null outside a battle.</summary>
        public static HeroMain mainPlayer
        {
            get { return HeroMain.singleton; }
        }

        public static void ReconnectSvr()
        {
            NetClient.Reconnect();
        }
    }
}
