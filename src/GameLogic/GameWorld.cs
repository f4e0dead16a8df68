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

        /// <summary>
        /// The map of the battle being entered (ConfigMapList's MapId, as the tips' Type names it);
        /// empty before any battle.
        /// </summary>
        public static string SelectedStageName()
        {
            global::졶.WorldManager world = global::졶.WorldManager.singleton;
            return world != null && world.GetMapId() != 0 ? world.GetMapId().ToString() : "";
        }

        public static void ReconnectSvr()
        {
            NetClient.Reconnect();
        }
    }
}
