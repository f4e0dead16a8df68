extern alias server;
using Xunit;

namespace Game.Tests
{
    [Collection("game")]
    public class QuizTests
    {
        readonly Session m_session;

        public QuizTests(Session session) { m_session = session; }

        // The season quiz lists the matches of the quiz web API's stand-in; a stake above the
        // player's quiz coins is refused, a quiz task gives coins, a bet within them is placed, and the
        // exchange tab trades quiz coins for an item.
        [Fact]
        public void QuizBetsAreRefusedOrPlacedAndCoinsExchanged()
        {
            m_session.LogIn();
            server::GameServer.Player me = m_session.Server.World.Get(PlayerSystem.roleId);
            m_session.Click("PanelMain2/count/rightBarContent/btnQuiz");
            m_session.Frames(20);
            try
            {
                string screen = m_session.Screen();
                Assert.Matches("quizitem0\\s+match_time \"[^\"]+\"\\s+match_name \"Round of 16: match 1\"\\s+Team1\\s+name \"Red Foxes\"", screen);
                Assert.Contains("name \"Grey Wolves\"", screen);
                // Earlier runs may have left bets, so counts are relative to this baseline.
                int bets = me.quiz.Count;

                // 500 quiz coins are more than the player has.
                m_session.Click("PanelQuizQuiz/ScrollDataGrid/content/quizitem0/Team1/guessBtn");
                m_session.Frames(5);
                // The fifth stake option, 500 coins.
                m_session.Click("PanelQuizQuiz/BuyContent/toggleBuy/Toggle4");
                m_session.Click("PanelQuizQuiz/BuyContent/guessBtn");
                m_session.Frames(10);
                // A refused bet is not recorded.
                Assert.Equal(bets, me.quiz.Count);
                Assert.Contains("Text \"Not enough quiz.\"", m_session.Screen());
                m_session.Click("PanelTip/background/btnOk");
                m_session.Click("PanelQuizQuiz/BuyContent/closeBuy");

                m_session.Click("PanelQuiz/tabbar/ToggleTask");
                m_session.Frames(20);
                // The task reward must add exactly 30 coins.
                int coins = me.data.quiz;
                m_session.Click("PanelQuizTask/ScrollDataGrid/content/missionitem0/gainreward");
                m_session.Frames(20);
                Assert.Equal(coins + 30, me.data.quiz);

                m_session.Click("PanelQuiz/tabbar/ToggleQuiz");
                m_session.Frames(20);
                m_session.Click("PanelQuizQuiz/ScrollDataGrid/content/quizitem0/Team1/guessBtn");
                m_session.Frames(5);
                // No stake picked: the default one. With 30 gained and the net at +20, the bet
                // cost 10.
                m_session.Click("PanelQuizQuiz/BuyContent/guessBtn");
                m_session.Frames(10);
                Assert.Equal(bets + 1, me.quiz.Count);
                // Team1 is stored as team_id 1.
                Assert.Equal(1, me.quiz[bets].team_id);
                Assert.Equal(coins + 20, me.data.quiz);
                // The coin display must match the server's count.
                Assert.Matches("Money\\s+Num \"" + me.data.quiz + "\"", m_session.Screen());

                m_session.Click("PanelQuiz/tabbar/ToggleExchange");
                m_session.Frames(20);
                int stones = MissionTests.Count(m_session, 5005);
                m_session.Click("PanelQuizExchange/ItemGrid/content/ItemMallItem0/Button");
                m_session.Frames(10);
                m_session.Click("PanelBuyItem/buybtn");
                m_session.Frames(10);
                m_session.Click("PanelTip/background/btnOk");
                m_session.Frames(20);
                // The exchange item costs 5: coins + 20 − 5 = coins + 15.
                Assert.Equal(coins + 15, me.data.quiz);
                Assert.Equal(stones + 1, MissionTests.Count(m_session, 5005));
            }
            finally
            {
                // Runs even after a failed assert, so the next test starts from the hall.
                m_session.Click("PanelQuiz/btnback");
                m_session.Frames(10);
            }
        }
    }
}
