using Xunit;

namespace Game.Tests
{
    // The recording of a battle played on the stand-in plays back from PlayBack's Mine tab. Named to run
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
            PlayNewestMineRecording();
        }

        // A room battle in which the player kills the robot plays back past the kill (the kill feed's own
        // lines are the player's, not the hero a playback follows) and goes back to the hall.
        [Fact]
        public void RecordingWithAKillPlaysBack()
        {
            m_session.LogIn();
            m_session.Click("PanelMain2/count/btnRoom");
            m_session.Frames(30);
            m_session.Click("PanelPersonRoom/addAi_2_Btn");
            m_session.Frames(30);
            m_session.Click("PanelPersonRoom/startMatchBtn");
            Assert.True(m_battle.WaitFor("PanelSelectHero"), m_session.Screen());
            m_session.Click("PanelSelectHero/count/Heros/content/btnHero1003");
            m_session.Frames(10);
            m_session.Click("PanelSelectHero/count/btnOK");
            Assert.True(m_battle.WaitFor("PanelSBattle"), m_session.Screen());
            m_session.Frames(90);
            HeroBase robot = global::졶.WorldManager.singleton.GetHeroList().Find(h => h != HeroMain.singleton);
            for (int i = 0; i < 30 && robot.heroData.alive; i++)
                Assert.True(Player.Host.Hold("PanelSBattle/Aim", 10, m_session.Output));
            Assert.False(robot.heroData.alive);
            m_battle.EndAndLeave("PanelPersonRoom");
            m_session.Click("PanelPersonRoom/back");
            m_session.Frames(10);
            m_session.Click("PanelTip/background/btnOk");
            Assert.True(m_battle.WaitFor("PanelMain2"), m_session.Screen());
            PlayNewestMineRecording();
        }

        void PlayNewestMineRecording()
        {
            m_session.Click("PanelMain2/count/rightBarContent/btnPlayBack");
            m_session.Frames(60);
            m_session.Click("PanelPlayBack/WatchTabGroup/content/tabMine");
            m_session.Frames(60);
            m_session.Click("btn_playBack");
            Assert.True(m_battle.WaitFor("PanelPlayOfTheGame"), m_session.Screen());
            Assert.Contains("player_name \"" + PlayerSystem.roleData.name + "\"", m_session.Screen());
            Assert.True(m_battle.WaitFor("PanelPlayBack"), m_session.Screen());
            Assert.Contains("PanelMain2", m_session.Screen());
            m_session.Click("PanelPlayBack/close");
            m_session.Frames(20);
        }
    }
}
