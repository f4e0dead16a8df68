extern alias server;
using System.Linq;
using Xunit;

namespace Game.Tests
{
    [Collection("game")]
    public class RankTests
    {
        readonly Session m_session;

        public RankTests(Session session) { m_session = session; }

        // Job 20: the rank list opens from the main hall; picking the coin board fetches that board
        // and shows the player's own place and coin as the server ranks them.
        [Fact]
        public void RankListShowsThePlayersPlaceOnTheChosenBoard()
        {
            m_session.LogIn();
            server::GameServer.Player me = m_session.Server.World.Get(PlayerSystem.roleId);
            m_session.Click("PanelMain2/count/rightBarContent/btnRank");
            m_session.Frames(20);
            m_session.Click("PanelRankList2/RankLists/content/ItemRankList1");
            m_session.Frames(20);
            string screen = m_session.Screen();
            int place = m_session.Server.World.All.Count(p => p.data.coin > me.data.coin || (p.data.coin == me.data.coin && p.id < me.id)) + 1;
            Assert.Contains("txtMyScore \"My Coin:" + me.data.coin + "\"", screen);
            Assert.Contains("txtMyRank \"" + place + "\"", screen);
            Assert.Contains("\"" + me.data.name + "\"", screen);
            m_session.Click("PanelRankList2/btnBack");
            m_session.Frames(10);
            Assert.DoesNotContain("PanelRankList2", m_session.Screen());
        }
    }
}
