using UnityEngine;

namespace 졶
{
    /// <summary>
    /// The battle scene as some battle code reaches it: a thin view of SceneManager (current map,
    /// loading and leaving the battle scene, the effects parent, scene items, hit materials).
    /// </summary>
    public class 젻
    {
        private static 젻 s_instance;

        public static 젻 젮졌
        {
            get { return s_instance ?? (s_instance = new 젻()); }
        }

        /// <summary>Where pooled effects are parked, out of the scene.</summary>
        public Vector3 졍()
        {
            return SceneManager.singleton != null ? SceneManager.singleton.m_bornAreaHiddenPos : new Vector3(4399f, 4399f, 4399f);
        }

        /// <summary>Whether the battle scene is loaded and set up.</summary>
        public bool 졛()
        {
            return SceneManager.singleton != null && SceneManager.singleton.m_isInitBattleScene;
        }

        /// <summary>Where inactive bodies are parked, out of the scene.</summary>
        public Transform 졅()
        {
            return SceneManager.singleton.m_reclaimRoot;
        }

        /// <summary>The current battle map id.</summary>
        public int 졨()
        {
            return SceneManager.singleton.m_curBattleMapID;
        }

        /// <summary>Sets the battle map to load.</summary>
        public void 젣(int mapId)
        {
            SceneManager.singleton.m_curBattleMapID = mapId;
        }

        /// <summary>Loads the battle scene of the current map.</summary>
        public void 좂()
        {
            SceneManager.singleton.LoadBattleScene();
        }

        /// <summary>Leaves the battle scene.</summary>
        public void 젎()
        {
            SceneManager.singleton.ExitBattleScene();
        }

        /// <summary>The parent of the scene's effects.</summary>
        public Transform 졫()
        {
            return SceneManager.singleton.m_effectsParent;
        }

        internal void Toc_ShowSceneItems(toc_fight_scene_items proto)
        {
            SceneManager.singleton.Toc_ShowSceneItems(proto);
        }

        internal void Toc_TotalSceneItems(toc_fight_total_scene_items proto)
        {
            SceneManager.singleton.Toc_TotalSceneItems(proto);
        }

        /// <summary>Hit material of a struck object.</summary>
        public static int 젭(GameObject go)
        {
            return SceneManager.GetMaterialEffect(go);
        }

        /// <summary>Leaves the game for the login (after a failed reconnect).</summary>
        public static void 젣()
        {
            SceneManager.Logout();
        }

        /// <summary>The first-person view of the main hero.</summary>
        public static class ZoomController
        {
            /// <summary>Where first-person effects hang: the main hero's model, else the scene's effects parent.</summary>
            public static Transform GetFpRoot()
            {
                if (HeroMain.singleton != null && HeroMain.singleton.modelUnit != null && HeroMain.singleton.modelUnit.transform != null)
                {
                    return HeroMain.singleton.modelUnit.transform;
                }
                return SceneManager.singleton.m_effectsParent;
            }

            public static bool IsWindowMaker()
            {
                return HeroMain.singleton is HeroMainWidowMaker;
            }
        }
    }
}
