extern alias server;
using Xunit;

namespace Game.Tests
{
    [Collection("game")]
    public class SettingsTests
    {
        readonly Session m_session;

        public SettingsTests(Session session) { m_session = session; }

        // Job 23: the hall's settings open the parameter page; a crosshair choice goes into the
        // battle parameters, and the city option is saved on the server.
        [Fact]
        public void SettingsChangeTheCrosshairAndSaveOptions()
        {
            m_session.LogIn();
            server::GameServer.Player me = m_session.Server.World.Get(PlayerSystem.roleId);
            m_session.Click("PanelHall/Setting");
            m_session.Frames(30);
            const string page = "PanelParamSetting/frame/ScrollDataGrid/content/offen/";
            m_session.Click(page + "SetCrosshairs/circle");
            Assert.Equal(0.3f, GlobalBattleParams.singleton.GetBattleParam("CrossType"));
            m_session.Click(page + "SetCrosshairs/crosshairsPoint");
            Assert.Equal(0.1f, GlobalBattleParams.singleton.GetBattleParam("CrossType"));

            m_session.Click(page + "ShowCity/show");
            m_session.Frames(10);
            Assert.Equal(1, me.options["opt:area"]);
            m_session.Click(page + "ShowCity/hide");
            m_session.Frames(10);
            Assert.Equal(0, me.options["opt:area"]);

            m_session.Click("PanelParamSetting/btnClose");
            m_session.Frames(10);
            Assert.DoesNotContain("PanelSetting", m_session.Screen());
        }
    }
}
