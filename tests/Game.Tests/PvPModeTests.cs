using Xunit;

namespace Game.Tests
{
    // The PvP missions' go (ConfigMission GoSystem) is UIManager.GotoPanel's "pvp" key: the PvP mode screen
    // opens and its team mode enters a battle.
    [Collection("game")]
    public class PvPModeTests
    {
        readonly Session m_session;

        public PvPModeTests(Session session) { m_session = session; }

        [Fact]
        public void MissionGoOpensPvPModeWhoseTeamModePlays()
        {
            BattleTests battle = new BattleTests(m_session);
            m_session.LogIn();
            // the daily "Finish 3 games" row's go, read from the row (its Go button shows only before it is done)
            Assert.True(UIManager.GotoPanel(ConfigManager.GetConfig<ConfigMission>().GetLine(1).GoSystem));
            m_session.Frames(10);
            m_session.Click("PanelPvPMode/btnTeam");
            Assert.True(battle.WaitFor("PanelSelectHero"), m_session.Screen());
            m_session.Click("PanelSelectHero/count/Heros/content/btnHero1003");
            m_session.Frames(10);
            m_session.Click("PanelSelectHero/count/btnOK");
            Assert.True(battle.WaitFor("PanelSBattle"), m_session.Screen());
            battle.EndAndLeave();
        }
    }
}
