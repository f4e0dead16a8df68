extern alias server;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The editor's GM panel (UIGmPanel on Driver, drawn with OnGUI) runs the server's GM commands.
    [Collection("game")]
    public class GmTests
    {
        readonly Session m_session;

        public GmTests(Session session) { m_session = session; }

        /// <summary>Opens the GM panel, picks a section of the server's list, presses a command, closes the panel.</summary>
        public static void Run(Session session, string section, string cmd)
        {
            Assert.True(EngineHost.ClickGui("GM"));
            bool picked = EngineHost.ClickGui(section), pressed = picked && EngineHost.ClickGui(cmd);
            session.Frames(20);
            Assert.True(EngineHost.ClickGui("GM"));
            Assert.True(pressed, "no GM command " + section + "/" + cmd);
        }

        [Fact]
        public void GmPanelAddsMoney()
        {
            m_session.LogIn();
            Assert.NotNull(Driver.singleton.gameObject.GetComponent<UIGmPanel>());
            server::GameServer.Player me = m_session.Server.World.Get(PlayerSystem.roleId);
            int coin = me.data.coin;
            Run(m_session, "money", "add_money COIN 10000");
            Assert.Equal(coin + 10000, me.data.coin);
            Assert.Equal(coin + 10000, PlayerSystem.roleData.coin);
        }

        // The editor's debug keys: Delete opens the GM console; BackQuote opens the message flow, whose messages open
        // in ObjectInspector (an object field shows its details); the object explorer is made with them.
        [Fact]
        public void DebugKeysOpenConsoleAndInspector()
        {
            m_session.LogIn();
            Assert.NotNull(ObjectExplorer.instance);
            Player.Host.Run("key Delete", m_session.Output);
            GMPanel console = Object.FindObjectOfType<GMPanel>();
            Assert.True(console != null && console.enabled);
            Assert.True(EngineHost.ClickGui("Destroy"));
            m_session.Frames(1);
            Player.Host.Run("key BackQuote", m_session.Output);
            Assert.True(MsgFlowPanel.instance.enabled);
            Assert.True(EngineHost.ClickGui("Clear"));
            Run(m_session, "money", "add_money COIN 10000");
            Assert.True(EngineHost.ClickGui("toc_player_gm"));
            Assert.NotNull(Object.FindObjectOfType<ObjectConsole>());
            Assert.True(EngineHost.ClickGui("Details"));
            Assert.True(EngineHost.ClickGui("Return"));
            Assert.True(EngineHost.ClickGui("Off"));
            Assert.True(EngineHost.ClickGui("Off"));
            m_session.Frames(1);
            Assert.Null(Object.FindObjectOfType<ObjectConsole>());
            Assert.False(MsgFlowPanel.instance.enabled);
        }
    }
}
