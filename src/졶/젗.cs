using System.Collections.Generic;

namespace 졶
{
    /// <summary>
    /// The running battle as some battle code reaches it: a thin view of WorldManager (heroes,
    /// watch and battle state, sending) plus the client time the battle began.
    /// </summary>
    public class 젗
    {
        private static 젗 s_instance;

        /// <summary>The battle view; 조() tells whether a battle runs (the UDP receive thread asks it at any time).</summary>
        public static 젗 졒졆
        {
            get
            {
                return s_instance ?? (s_instance = new 젗());
            }
        }

        /// <summary>Client time the battle began at (set on entering it).</summary>
        public float 젛()
        {
            return BattleDataCenter.singleton != null ? BattleDataCenter.singleton.StartClientTime : 0f;
        }

        /// <summary>Whether the player only watches this battle.</summary>
        public bool 젣()
        {
            return WorldManager.singleton.IsWatch();
        }

        /// <summary>The hero that owns the game object with this hash.</summary>
        public HeroBase 젣(int goHashCode)
        {
            return WorldManager.singleton.GetHeroByHash(goHashCode);
        }

        public List<HeroBase> 졁()
        {
            return WorldManager.singleton.GetHeroList();
        }

        public Dictionary<int, HeroBase> 졊()
        {
            return WorldManager.singleton.GetHeroDict();
        }

        /// <summary>Whether a battle is running.</summary>
        public bool 조()
        {
            return WorldManager.singleton != null && WorldManager.singleton.IsInBattle();
        }

        internal static void 졶(tos_base message)
        {
            WorldManager.Send(message);
        }
    }
}
