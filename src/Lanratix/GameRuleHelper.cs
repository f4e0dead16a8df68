namespace Lanratix
{
    /// <summary>
    /// The rule of the battle now running (GameType.Current) and how the battle was entered (from a
    /// room or from the match queue), as FightManager reads them.
    /// </summary>
    public static class GameRuleHelper
    {
        public static ConfigGameRuleLine CurrentRule()
        {
            return GameType.Current;
        }

        /// <summary>
        /// "channel#mode": "room" or "match" by how the battle was entered, then the rule's GameType.
        /// </summary>
        public static string ModeName()
        {
            ConfigGameRuleLine rule = CurrentRule();
            return (RoomModel.InRoom ? "room" : "match") + "#" + (rule != null ? rule.GameType : "");
        }

        public static string WinType()
        {
            ConfigGameRuleLine rule = CurrentRule();
            return rule != null ? rule.WinType : "";
        }

        /// <summary>
        /// Whether the battle came from the match queue rather than from a room.
        /// </summary>
        public static bool IsQuickMatch()
        {
            return !RoomModel.InRoom;
        }

        /// <summary>
        /// Reports a battle taken for a room battle while the player is in no room.
        /// </summary>
        public static void CheckCustomRoom()
        {
            if (!RoomModel.InRoom)
            {
                Logger.Error("GameRuleHelper.CheckCustomRoom: not in a room");
            }
        }

        /// <summary>
        /// Attack and defence of points (GameType "attack").
        /// </summary>
        public static bool IsTeamSiege()
        {
            ConfigGameRuleLine rule = CurrentRule();
            return rule != null && rule.GameType == "attack";
        }

        /// <summary>
        /// Every-player-for-himself kill race (GameType "killall").
        /// </summary>
        public static bool IsQuickMode()
        {
            ConfigGameRuleLine rule = CurrentRule();
            return rule != null && rule.GameType == "killall";
        }
    }
}
