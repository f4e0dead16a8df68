extern alias server;
using Xunit;
using Srv = server::GameServer;

namespace Game.Tests
{
    // Chat, through PanelLabaInput, ChatHandler and the main hall's PanelChat.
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
        public void LoudspeakerIsBoughtAndItsMessageReachesTheHallChat()
        {
            m_session.LogIn();
            Assert.Equal(0, Loudspeakers());
            int diamonds = PlayerSystem.roleData.diamond;
            // As the bag opens it for a "laba" item (the panel class is internal to the game).
            UIManager.PopPanel("PanelLabaInput", null, true, null, false, LayerType.Tip);
            m_session.Frames(10);
            m_session.Click("PanelLabaInput/background/LabaGrid/content/ItemLaba0");
            m_session.Type("PanelLabaInput/background/InputField", "t4 hello all");
            // none held: the send button offers to buy one from the mall (row 9400) first
            m_session.Click("PanelLabaInput/Button");
            m_session.Frames(5);
            Assert.Contains("to send message", m_session.Screen());
            m_session.Click("PanelTip/background/btnOk");
            m_session.Frames(30);
            string screen = m_session.Screen();
            Assert.Contains("Text \"Loudspeaker\"", screen);
            Assert.Contains("]t4 hello all\"", screen);
            Assert.DoesNotContain("PanelLabaInput", screen);
            Assert.Equal(0, Loudspeakers());
            Assert.Equal(diamonds - 10, PlayerSystem.roleData.diamond);
        }

        [Fact]
        public void AnotherPlayersWorldAndPrivateMessagesShowInTheChatWindowAndItAnswers()
        {
            m_session.LogIn();
            lock (m_session.Server.World)
                if (m_session.Server.World.FindByName("T4Talker") == null)
                    m_session.Server.World.Create("acct_T4Talker", "T4Talker");
            using (RawPlayer pal = new RawPlayer(m_session, "acct_T4Talker"))
            {
                pal.Send("tos_player_chat", "channel", 1, "msg", "t4 world one");
                pal.Send("tos_player_chat", "channel", 1, "msg", "t4 world two");
                pal.Send("tos_player_chat", "channel", 4, "pid", PlayerSystem.roleId, "msg", "t4 psst");
                Assert.NotNull(pal.WaitFor("toc_player_chat_msg", "msg", "t4 psst"));
                m_session.Frames(20);
                // the hall's chat ticker opens the window on the last message: the private one
                m_session.Click("PanelMain2/PanelChat");
                m_session.Frames(20);
                string personal = m_session.Screen();
                m_session.Type("PanelChatSmall/frame/input/InputField", "");
                m_session.Click("PanelChatSmall/frame/input/send_back");
                m_session.Type("PanelChatSmall/frame/input/InputField", "t4 hi talker");
                m_session.Click("PanelChatSmall/frame/input/send_back");
                m_session.Frames(20);
                m_session.Click("PanelChatSmall/frame/tabs/world");
                m_session.Frames(10);
                string world = m_session.Screen();
                m_session.Click("PanelChatSmall/frame/btnClose");
                m_session.Frames(10);
                Assert.Contains("title \"T4Talker\"", personal);
                Assert.Contains("t4 psst</color>\"", personal);
                Assert.Contains("t4 world one</color>\"", world);
                Assert.Contains("t4 world two</color>\"", world);
                Assert.NotNull(pal.WaitFor("toc_player_chat_msg", "msg", "t4 hi talker"));
                // the empty message was not sent: the talker got only his own three and the answer
                Assert.Equal(4, pal.Count("toc_player_chat_msg"));
            }
        }

        // A friend's private message puts him in the chat window's contacts (ChatHandler's recentlyFriend),
        // and his row opens the private chat with him.
        [Fact]
        public void AFriendsPrivateMessagePutsHimInTheChatWindowsContacts()
        {
            m_session.LogIn();
            long palId;
            lock (m_session.Server.World)
                palId = (m_session.Server.World.FindByName("T30Friend") ?? m_session.Server.World.Create("acct_T30Friend", "T30Friend")).id;
            using (RawPlayer pal = new RawPlayer(m_session, "acct_T30Friend"))
            {
                FriendModel.AddFriend(palId);
                Assert.NotNull(pal.WaitFor("toc_player_friend_msg", "type", "add"));
                pal.Send("tos_player_agree_fan", "fan_id", PlayerSystem.roleId);
                Assert.NotNull(pal.WaitFor("toc_player_agree_fan"));
                m_session.Frames(20);
                // the window is open as his message arrives: he stands in the contacts
                m_session.Click("PanelMain2/PanelChat");
                m_session.Frames(20);
                pal.Send("tos_player_chat", "channel", 3, "pid", PlayerSystem.roleId, "msg", "t30 hi friend");
                Assert.NotNull(pal.WaitFor("toc_player_chat_msg", "msg", "t30 hi friend"));
                m_session.Frames(20);
                string contacts = m_session.Screen();
                m_session.Click("PanelChatSmall/frame/contacts/content/ItemContact0/back");
                m_session.Frames(10);
                string personal = m_session.Screen();
                m_session.Click("PanelChatSmall/frame/btnClose");
                FriendModel.DelFriend(palId);
                m_session.Frames(20);
                Assert.Contains("txt_name \"T30Friend\"", contacts);
                Assert.Contains("title \"T30Friend\"", personal);
                Assert.Contains("t30 hi friend</color>\"", personal);
            }
        }

        // A private chat opened from a world row's head starts empty; the answer that arrives while the window
        // stays open shows at once (the window's viewport and its scrolled content, assets/Views.txt, hold the rows).
        [Fact]
        public void AnAnswerThatArrivesWhileTheChatWindowIsOpenShowsAtOnce()
        {
            m_session.LogIn();
            lock (m_session.Server.World)
                if (m_session.Server.World.FindByName("T17Pal") == null)
                    m_session.Server.World.Create("acct_T17Pal", "T17Pal");
            using (RawPlayer pal = new RawPlayer(m_session, "acct_T17Pal"))
            {
                pal.Send("tos_player_chat", "channel", 1, "msg", "t17 anyone there");
                Assert.NotNull(pal.WaitFor("toc_player_chat_msg", "msg", "t17 anyone there"));
                m_session.Frames(20);
                m_session.Click("PanelMain2/PanelChat");
                m_session.Frames(20);
                // the newest world row's head: its menu's PM opens an empty private chat with the pal
                m_session.Click("PanelChatSmall/frame/chat_info/content/ItemChat(Clone)/head");
                m_session.Frames(10);
                m_session.Click("PanelPopMenu/dropList/content/PRIVATE");
                m_session.Frames(10);
                m_session.Type("PanelChatSmall/frame/input/InputField", "t17 me, hi");
                m_session.Click("PanelChatSmall/frame/input/send_back");
                m_session.Frames(20);
                foreach (string line in new[] { "t17 pal answers", "t17 pal again", "t17 pal thrice" })
                {
                    pal.Send("tos_player_chat", "channel", 4, "pid", PlayerSystem.roleId, "msg", line);
                    Assert.NotNull(pal.WaitFor("toc_player_chat_msg", "msg", line));
                    m_session.Frames(5);
                }
                m_session.Frames(20);
                string screen = m_session.Screen();
                m_session.Click("PanelChatSmall/frame/btnClose");
                m_session.Frames(10);
                Assert.Contains("title \"T17Pal\"", screen);
                Assert.Contains("t17 me, hi</color>\"", screen);
                Assert.Contains("t17 pal answers</color>\"", screen);
                Assert.Contains("t17 pal again</color>\"", screen);
                Assert.Contains("t17 pal thrice</color>\"", screen);
            }
        }
    }
}
