extern alias server;
using Xunit;
using Srv = server::GameServer;

namespace Game.Tests
{
    // Job 16: friends, through PanelFriend, PanelFindFriend and FriendModel.
    [Collection("game")]
    public class FriendTests
    {
        readonly Session m_session;

        public FriendTests(Session session) { m_session = session; }

        Srv.Player Me() { lock (m_session.Server.World) return m_session.Server.World.Roles("tester")[0]; }

        Srv.Player Other(string name)
        {
            Srv.World world = m_session.Server.World;
            lock (world)
                return world.FindByName(name) ?? world.Create("acct_" + name, name);
        }

        [Fact]
        public void AddedFriendShowsInTheList()
        {
            m_session.LogIn();
            Srv.Player pal = Other("T4Pal");
            m_session.Click("btnRelation");
            m_session.Frames(20);
            m_session.Click("findBtn");
            m_session.Frames(10);
            m_session.Type("PanelFindFriend/name_txt", "T4Pal");
            m_session.Click("PanelFindFriend/confirm_btn");
            m_session.Frames(30);
            Assert.Contains(pal.id, Me().friends);
            m_session.Click("PanelFriend/btnback");
            m_session.Frames(10);
            m_session.Click("btnRelation");
            m_session.Frames(30);
            string screen = m_session.Screen();
            m_session.Click("PanelFriend/btnback");
            m_session.Frames(10);
            Assert.Contains("name \"T4Pal\"", screen);
        }
    }
}
