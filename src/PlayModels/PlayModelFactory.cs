/*
 * Builds the play model for a fight-enter message from the game rule config, keeping one instance
 * per rule id. The config line's GameType picks the class. The model is re-initialised with that
 * line every time it is handed out.
 */
namespace PlayModels
{
    using System.Collections.Generic;

    internal class PlayModelFactory
    {
        /// <summary>
        /// Keyed by enter.rule. Entries are never removed, so entering the same rule again returns
        /// the same object.
        /// </summary>
        private Dictionary<string, BasePlayModel> m_modelCache = new Dictionary<string, BasePlayModel>();
        public BasePlayModel Create(toc_fight_enter enter)
        {
            ConfigGameRuleLine line = ConfigManager.GetConfig<ConfigGameRule>().GetLine(enter.rule);
            // An unknown rule logs an error and returns null without touching the cache.
            if (line == null)
            {
                Logger.Error("无效的gamerule" + enter.rule, null);
                return null;
            }
            if (m_modelCache.ContainsKey(enter.rule))
            {
                BasePlayModel model = m_modelCache[enter.rule];
                model.Init(line);
                return model;
            }
            BasePlayModel model2 = null;
            // killall, team_pvp and hero_teach map to TeamPlayModel. Every other GameType, listed
            // or not, gets OwPlayModel.
            switch (line.GameType)
            {
                case "ow":
                    model2 = new OwPlayModel();
                    break;

                case "attack":
                    model2 = new OwPlayModel();
                    break;

                case "killall":
                    model2 = new TeamPlayModel();
                    break;

                case "ow_teach":
                    model2 = new OwPlayModel();
                    break;

                case "team_pvp":
                    model2 = new TeamPlayModel();
                    break;

                case "hero_teach":
                    model2 = new TeamPlayModel();
                    break;

                default:
                    model2 = new OwPlayModel();
                    break;
            }
            m_modelCache[enter.rule] = model2;
            model2.Init(line);
            return model2;
        }
    }
}
