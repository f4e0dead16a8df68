using Xunit;

namespace Game.Tests
{
    // Job 15: the recording of a battle played on the stand-in plays back from PlayBack's Mine tab. Named to run
    // among the battle tests (test files run in reverse name order), after the hall tests that expect no hero owned.
    [Collection("game")]
    public class BattleReplayTests
    {
        readonly Session m_session;
        readonly BattleTests m_battle;

        public BattleReplayTests(Session session)
        {
            m_session = session;
            m_battle = new BattleTests(session);
        }

        // The newest recording (the play of the game) opens the battle with its hero's interlude, replays the
        // recorded messages to the last and goes back to PlayBack in the hall.
        [Fact]
        public void MineRecordingPlaysBack()
        {
            m_battle.PickHero(m_battle.EnterBattle());
            m_battle.EndAndLeave();
            m_session.Click("PanelMain2/count/rightBarContent/btnPlayBack");
            m_session.Frames(60);
            m_session.Click("PanelPlayBack/WatchTabGroup/content/tabMine");
            m_session.Frames(60);
            int logged = m_session.Output.ToString().Length;
            m_session.Click("btn_playBack");
            Assert.True(m_battle.WaitFor("PanelPlayOfTheGame"), m_session.Screen());
            Assert.Contains("player_name \"" + PlayerSystem.roleData.name + "\"", m_session.Screen());
            Assert.True(m_battle.WaitFor("PanelPlayBack"), m_session.Screen());
            Assert.Contains("PanelMain2", m_session.Screen());
            Assert.DoesNotContain("Exception", m_session.Output.ToString().Substring(logged));
            m_session.Click("PanelPlayBack/close");
            m_session.Frames(20);
        }
    }
}
