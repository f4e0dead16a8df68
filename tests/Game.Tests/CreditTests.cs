extern alias server;
using Xunit;

namespace Game.Tests
{
    [Collection("game")]
    public class CreditTests
    {
        readonly Session m_session;

        public CreditTests(Session session) { m_session = session; }

        // Quick matches left midway lower the credit, each change logged with its reason, until the credit's tier
        // limits the ladder: its match is refused with the credit message, whose OK opens the career; a finished quick
        // match gives the credit back and lifts the limit.
        [Fact]
        public void LeavingLowersCreditUntilTheLadderIsRefused()
        {
            BattleTests battle = new BattleTests(m_session);
            m_session.LogIn();
            server::GameServer.Player me = MissionTests.Me(m_session);
            BattleEndTests.ReachMatchLevel(m_session);
            ConfigCreditLimit limit = ConfigManager.GetConfig<ConfigCreditLimit>();
            // The loop needs each leave to lower the credit strictly. If a leave does not, the
            // assert at the end of the loop fails.
            int credit = me.credit;
            // If the credit already limits the ladder, the loop runs zero times.
            while (!limit.IsLimitMode("ladder_fight", me.credit))
            {
                m_session.Click("PanelMain2/count/btnPVP");
                Assert.True(battle.WaitFor("PanelSelectHero"), m_session.Screen());
                m_session.Click("PanelSelectHero/count/Heros/content/btnHero1003");
                m_session.Frames(10);
                m_session.Click("PanelSelectHero/count/btnOK");
                Assert.True(battle.WaitFor("PanelSBattle"), m_session.Screen());
                m_session.Click("PanelSBattle/setting_btn");
                m_session.Frames(30);
                m_session.Click("PanelParamSetting/frame/quit");
                m_session.Frames(10);
                m_session.Click("PanelTip/background/btnOk");
                Assert.True(battle.WaitFor("PanelMain2"), m_session.Screen());
                // A leave that leaves the credit unchanged fails here instead of looping for ever.
                Assert.True(me.credit < credit);
                credit = me.credit;
            }

            m_session.Click("PanelMain2/count/btnMatch");
            // The refusal comes up within 60 frames, before any hero is picked.
            Assert.True(battle.WaitFor("Due to your Credit problem, you have been forbidden to join <color=#ffff00>Ladder Match</color>", 60), m_session.Screen());
            Assert.DoesNotContain("PanelSelectHero", m_session.Screen());
            m_session.Click("PanelTip/background/btnOk");
            m_session.Frames(30);
            try
            {
                m_session.Click("PanelCareerInfo/TitleList/ScrollDataGrid/Title/ToggleCreditInfo");
                m_session.Frames(10);
                // After the loop, credit holds the last value, which is the one the career shows.
                Assert.Contains("txt_score \"" + credit + "\"", m_session.Screen());
                m_session.Click("PanelCareerInfo/PanelCareerCreditInfo/lookInfoBtn");
                m_session.Frames(20);
                // render0 is the newest log row: the credit after the last leave, its -10 change
                // and the reason.
                Assert.Matches("render0\\s+label_3 \"" + credit + "\"\\s+label_2 \"-10\"\\s+label_4 \"Left a Quick Match midway\"", m_session.Screen());
                m_session.Click("PanelCreditLog/closeBtn");
            }
            finally
            {
                // This runs even when an assert fails, so the session returns to the hall for what
                // follows.
                m_session.Click("PanelCareerInfo/btnback");
                m_session.Frames(10);
            }

            MissionTests.PlayQuickMatch(m_session);
            // A finished quick match must raise the credit enough to leave the ladder's limit
            // mode.
            Assert.True(me.credit > credit);
            Assert.False(limit.IsLimitMode("ladder_fight", me.credit));
        }
    }
}
