extern alias server;
using Xunit;
using Srv = server::GameServer;

namespace Game.Tests
{
    // Job 17: chat, through PanelLabaInput, ChatHandler and the main hall's PanelChat.
    [Collection("game")]
    public class ChatTests
    {
        readonly Session m_session;

        public ChatTests(Session session) { m_session = session; }

        int Loudspeakers()
        {
            lock (m_session.Server.World)
            {
                server::p_item item = m_session.Server.World.Roles("tester")[0].items.Find(i => i.item_id == 5208);
                return item == null ? 0 : item.item_cnt;
            }
        }

        [Fact]
        public void LoudspeakerMessageReachesTheHallChatAndUsesOneUp()
        {
            m_session.LogIn();
            NetClient.Send(new tos_player_gm { cmd = "add_item 5208 1" });
            m_session.Frames(10);
            int before = Loudspeakers();
            // As the bag opens it for a "laba" item (the panel class is internal to the game).
            UIManager.PopPanel("PanelLabaInput", null, true, null, false, LayerType.Tip);
            m_session.Frames(10);
            m_session.Click("PanelLabaInput/background/LabaGrid/content/ItemLaba0");
            m_session.Type("PanelLabaInput/background/InputField", "t4 hello all");
            m_session.Click("PanelLabaInput/Button");
            m_session.Frames(30);
            string screen = m_session.Screen();
            Assert.Contains("Text \"Loudspeaker\"", screen);
            Assert.Contains("]t4 hello all\"", screen);
            Assert.DoesNotContain("PanelLabaInput", screen);
            Assert.Equal(before - 1, Loudspeakers());
        }
    }
}
