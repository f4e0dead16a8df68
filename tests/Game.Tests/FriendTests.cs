extern alias server;
using Xunit;
using Srv = server::GameServer;

namespace Game.Tests
{
    // Friends, through PanelFriend, PanelFindFriend and FriendModel; a friend's career through PanelCareerInfo.
    [Collection("game")]
    public class FriendTests
    {
        readonly Session m_session;

        public FriendTests(Session session) { m_session = session; }

        /// <summary>
        /// World is read under its lock, as every server access in this class is.
        /// </summary>
        Srv.Player Me() { lock (m_session.Server.World) return m_session.Server.World.Roles("tester")[0]; }

        Srv.Player Other(string name)
        {
            Srv.World world = m_session.Server.World;
            lock (world)
                return world.FindByName(name) ?? world.Create("acct_" + name, name);
        }

        [Fact]
        public void FriendRequestAcceptedByTheOtherPlayerShowsOnBothSides()
        {
            m_session.LogIn();
            Srv.Player pal = Other("T4Pal");
            // The other player runs on its own connection and is disposed at the end of the block.
            using (RawPlayer other = new RawPlayer(m_session, pal.account))
            {
                // the viewer's own career, opened once before a friend's
                m_session.Click("PanelHall/head");
                m_session.Frames(30);
                m_session.Click("PanelCareerInfo/btnback");
                m_session.Frames(10);
                m_session.Click("btnRelation");
                m_session.Frames(20);
                // a name no player has: the error the client shows
                m_session.Click("findBtn");
                m_session.Frames(10);
                // This name must belong to no player for the error to show.
                m_session.Type("PanelFindFriend/name_txt", "T16Nobody");
                m_session.Click("PanelFindFriend/confirm_btn");
                m_session.Frames(20);
                Assert.Contains("Text \"No such player.\"", m_session.Screen());
                m_session.Click("PanelTip/background/btnOk");
                m_session.Click("findBtn");
                m_session.Frames(10);
                m_session.Type("PanelFindFriend/name_txt", "T4Pal");
                m_session.Click("PanelFindFriend/confirm_btn");
                m_session.Frames(30);
                // the other player is asked, and agrees
                object asked = other.WaitFor("toc_player_friend_msg", "type", "add");
                Assert.NotNull(asked);
                Assert.Equal(Me().id, ((server::p_friend_data)RawPlayer.Field(asked, "friend_data")).player_id);
                other.Send("tos_player_agree_fan", "fan_id", Me().id);
                Assert.NotNull(other.WaitFor("toc_player_agree_fan"));
                m_session.Frames(20);
                m_session.Click("PanelFriend/frame/left/tabs/friendlist");
                m_session.Frames(20);
                // The screens are captured first and checked only after the panels are closed.
                // This way a failed assert still leaves the client at the hall.
                string screen = m_session.Screen();
                // More > View: the friend's career
                m_session.Click("PanelFriend/frame/left/ScrollRect/content/line0/bg/optionList/option2");
                m_session.Frames(10);
                m_session.Click("PanelFriend/DropListEx/ItemDropListRenderEx3");
                m_session.Frames(60);
                string career = m_session.Screen();
                m_session.Click("PanelCareerInfo/btnback");
                m_session.Frames(10);
                m_session.Click("PanelFriend/btnback");
                m_session.Frames(10);
                Assert.Contains("name \"T4Pal\"", screen);
                Assert.Contains("online_text \"<Color=#00FF00>Online</Color>\"", screen);
                Assert.Contains("Name \"T4Pal\"", career);
                // Both friend lists are read under one lock so they are seen together.
                lock (m_session.Server.World)
                {
                    Assert.Contains(pal.id, Me().friends);
                    Assert.Contains(Me().id, pal.friends);
                }
            }
        }

        // A world chat row's menu asks its player to be a friend, and the menu closes after the pick.
        [Fact]
        public void AddingAFriendFromAChatRowMenuClosesTheMenu()
        {
            m_session.LogIn();
            Srv.Player pal = Other("T16Chat");
            using (RawPlayer other = new RawPlayer(m_session, pal.account))
            {
                other.Send("tos_player_chat", "channel", 1, "msg", "t16 add me");
                // Waiting for the echo puts the message in the chat before the client opens it.
                Assert.NotNull(other.WaitFor("toc_player_chat_msg", "msg", "t16 add me"));
                m_session.Frames(20);
                m_session.Click("PanelMain2/PanelChat");
                m_session.Frames(20);
                m_session.Click("PanelChatSmall/frame/chat_info/content/ItemChat(Clone)/head");
                m_session.Frames(10);
                m_session.Click("PanelPopMenu/dropList/content/ADDFRIEND");
                m_session.Frames(10);
                // The screen is captured right after the pick, while the chat is still open, to
                // see that the menu has gone.
                string screen = m_session.Screen();
                m_session.Click("PanelChatSmall/frame/btnClose");
                m_session.Frames(10);
                Assert.NotNull(other.WaitFor("toc_player_friend_msg", "type", "add"));
                Assert.DoesNotContain("dropList", screen);
            }
        }
    }
}
