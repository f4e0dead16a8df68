using Xunit;

namespace Game.Tests
{
    [Collection("game")]
    public class StartTests
    {
        readonly Session m_session;

        public StartTests(Session session) { m_session = session; }

        // Boot, configs and resources loaded, the hall's login screen shown.
        [Fact]
        public void BootShowsTheHallLoginScreen()
        {
            Assert.Contains("PanelHall", m_session.BootScreen);
            Assert.Contains("btnLogin [button]", m_session.BootScreen);
            Assert.Contains("btnServerlist [button]", m_session.BootScreen);
            Assert.Contains("\"Local\"", m_session.BootScreen);
        }

        // Server list, connect, verify, create the role and reach the main hall with the role's data.
        [Fact]
        public void LoginReachesTheMainHall()
        {
            string screen = m_session.LogIn();
            Assert.Contains("PanelMain2", screen);
            Assert.Contains("Lv." + m_session.Server.World.Get(PlayerSystem.roleId).data.level, screen);
            Assert.DoesNotContain("simulateLogin", screen);
        }
    }
}
