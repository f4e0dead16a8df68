extern alias server;
using System;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace Game.Tests
{
    // Inside and after a battle: the settlement, recordings, fight videos, watching a
    // friend, battle chat and the vote kick.
    [Collection("game")]
    public class BattleEndTests
    {
        readonly Session m_session;
        readonly BattleTests m_battle;

        public BattleEndTests(Session session)
        {
            m_session = session;
            m_battle = new BattleTests(session);
        }

        /// <summary>Another player on the same game-server stand-in, as a second client would be: it writes the
        /// client's frames (Int32 length, message id, the request's own Save) with the game's request classes.</summary>
        sealed class OtherClient : IDisposable
        {
            readonly TcpClient m_client;
            readonly NetworkStream m_stream;
            uint m_sendSeq;

            public OtherClient(int port)
            {
                m_client = new TcpClient("127.0.0.1", port);
                m_stream = m_client.GetStream();
                RawPlayer.Connect(m_stream);
                new Thread(() => { try { while (m_stream.Read(new byte[4096], 0, 4096) > 0) { } } catch (Exception) { } }) { IsBackground = true }.Start();
            }

            public void Send(string type, params (string field, object value)[] fields)
            {
                tos_base req = (tos_base)Activator.CreateInstance(typeof(tos_base).Assembly.GetType(type), true);
                foreach ((string field, object value) in fields)
                    req.GetType().GetField(field).SetValue(req, value);
                MemoryStream ms = new MemoryStream();
                BinaryWriter bw = new BinaryWriter(ms);
                bw.Write(req.Id);
                req.Save(bw);
                bw.Flush();
                byte[] frame = server::GameServer.Codec.Seal(ms.ToArray(), ++m_sendSeq);
                m_stream.Write(frame, 0, frame.Length);
                Thread.Sleep(100);
            }

            /// <summary>Logs in with a new role named name and returns it.</summary>
            public server::GameServer.Player LogIn(server::GameServer.Server server, string name)
            {
                Send("tos_login_verify", ("account", name));
                Send("tos_login_create", ("name", name));
                server::GameServer.Player p = server.World.FindByName(name);
                Send("tos_login_select", ("id", p.id));
                return p;
            }

            public void Dispose() { m_client.Close(); }
        }

        /// <summary>Adds a friend by name from the friend screen, as a player does.</summary>
        void AddFriend(string name)
        {
            m_session.Click("PanelMain2/count/rightBarContent/btnRelation");
            m_session.Frames(60);
            m_session.Click("PanelFriend/findBtn");
            m_session.Frames(10);
            m_session.Type("PanelFindFriend/name_txt", name);
            m_session.Click("PanelFindFriend/confirm_btn");
            m_session.Frames(60);
            m_session.Click("PanelFriend/btnback");
            m_session.Frames(30);
        }

        // A battle played to its end shows the round result, the play of the game, then the settlement
        // with its time and reward; back in the hall the recording is in PlayBack's Mine tab and the
        // Battle tab lists the battle.
        [Fact]
        public void BattleEndShowsPlayOfTheGameSettlementAndRecording()
        {
            m_battle.PickHero(m_battle.EnterBattle());
            server::GameServer.Player me = m_session.Server.World.Get(PlayerSystem.roleId);
            int exp = me.data.exp;
            GmTests.Run(m_session, "fight", "end_fight");
            Assert.Contains("PanelGameResult", m_session.Screen());
            Assert.True(m_battle.WaitFor("PanelPlayOfTheGame"), m_session.Screen());
            Assert.Contains("lable \"Best Performance\"", m_session.Screen());
            Assert.True(m_battle.WaitFor("PanelRaise"), m_session.Screen());
            Assert.Matches("Time \"00:00:[0-9][1-9]\"", m_session.Screen());
            // the game result's rows carry the players' data (PanelSettle's list)
            Assert.Contains(PanelSettle.m_players, p => p.userId == me.id && p.name == me.data.name);
            Assert.True(me.data.exp > exp);
            Assert.Equal(me.data.exp, PlayerSystem.roleData.exp);
            m_battle.EndAndLeave();
            m_session.Click("PanelMain2/count/rightBarContent/btnPlayBack");
            m_session.Frames(60);
            m_session.Click("PanelPlayBack/WatchTabGroup/content/tabMine");
            m_session.Frames(60);
            Assert.Contains("txt_mapName \"Harbor\"", m_session.Screen());
            m_session.Click("PanelPlayBack/WatchTabGroup/content/tabBattle");
            m_session.Frames(60);
            Assert.Contains("name \"" + me.data.name + "\"", m_session.Screen());
            m_session.Click("PanelPlayBack/close");
            m_session.Frames(20);
        }

        // A battle ended while the hero pick is open destroys all panels without the hero pick
        // changing the panel list in the middle (the mini tip was made there), and the settlement shows
        // without the play of the game (its battle HUD reads the player's own hero, and he has none).
        [Fact]
        public void BattleEndDuringHeroPickShowsSettlement()
        {
            m_battle.EnterBattle();
            string logged = "";
            UnityEngine.Application.LogCallback log = (text, trace, type) => logged += text.Contains("Exception") ? text : "";
            Driver.RegisterLogCallback(log);
            GmTests.Run(m_session, "fight", "end_fight");
            Assert.True(m_battle.WaitFor("PanelRaise"), m_session.Screen());
            Driver.UnregisterLogCallback(log);
            Assert.Equal("", logged);
            m_battle.EndAndLeave();
        }

        // A ladder win from a rank score of 0 shows the score's change on the settlement and pops the
        // rank-up; the career's best score follows the score up. A ladder search made while another player's ladder
        // battle is in its hero pick joins it on camp 2; he wins it (the GM end on a 0:0 tie goes to its caller's
        // camp) and the player's score drops by 10, in red on the settlement, in the career below the best.
        [Fact]
        public void LadderWinAndLossMoveTheRankScore()
        {
            m_session.LogIn();
            ReachMatchLevel(m_session);
            m_session.Click("PanelMain2/count/btnMatch");
            PickLadderHero();
            GmTests.Run(m_session, "fight", "end_fight");
            Assert.True(m_battle.WaitFor("LeaveGame"), m_session.Screen());
            Assert.Contains("Lab_Score \"0<color='#FFE300'>+15</color>\"", m_session.Screen());
            Assert.Contains("PanelScoreUp", m_session.Screen());
            m_session.Click("PanelScoreUp/Bg");
            m_session.Click("PanelRaise/Top/LeaveGame");
            Assert.True(m_battle.WaitFor("PanelMain2"), m_session.Screen());
            CareerShowsScore(15, 15);
            lock (m_session.Server.World)
                if (m_session.Server.World.FindByName("Ladder1") == null)
                    m_session.Server.World.Create("acct_Ladder1", "Ladder1");
            using (RawPlayer foe = new RawPlayer(m_session, "acct_Ladder1"))
            {
                // the first searcher starts a battle at once; the player's search (as StartLadderMatch sends it) joins it
                foe.Send("tos_player_start_match", "match_type", "pvp_4", "rules", new[] { "ow" });
                Assert.NotNull(foe.WaitFor("toc_fight_enter", "myid", 1));
                NetClient.Send(new tos_player_start_match { match_type = "pvp_4", rules = new[] { "ow" } });
                PickLadderHero();
                Assert.Equal(2, HeroMain.singleton.heroData.camp);
                Assert.Contains(global::졶.WorldManager.singleton.GetHeroList(), h => h.heroData.pid == m_session.Server.World.FindByName("Ladder1").id);
                foe.Send("tos_player_gm", "cmd", "end_fight");
                Assert.True(m_battle.WaitFor("LeaveGame"), m_session.Screen());
                Assert.Contains("Result \"Defeat\"", m_session.Screen());
                Assert.Contains("Lab_Score \"15<color='#FF0000'>-10</color>\"", m_session.Screen());
                m_session.Click("PanelRaise/Top/LeaveGame");
                Assert.True(m_battle.WaitFor("PanelMain2"), m_session.Screen());
            }
            CareerShowsScore(5, 15);
        }

        // When the other player leaves a ladder battle midway, the one who stays sees PanelMatchEndTip's
        // countdown, and the battle ends when it runs out, moving no rank score.
        [Fact]
        public void LadderBattleLeftByTheOtherEndsWithoutRankScore()
        {
            m_session.LogIn();
            ReachMatchLevel(m_session);
            lock (m_session.Server.World)
                if (m_session.Server.World.FindByName("Ladder2") == null)
                    m_session.Server.World.Create("acct_Ladder2", "Ladder2");
            int honor = PlayerSystem.roleData.honor;
            using (RawPlayer foe = new RawPlayer(m_session, "acct_Ladder2"))
            {
                foe.Send("tos_player_start_match", "match_type", "pvp_4", "rules", new[] { "ow" });
                Assert.NotNull(foe.WaitFor("toc_fight_enter", "myid", 1));
                NetClient.Send(new tos_player_start_match { match_type = "pvp_4", rules = new[] { "ow" } });
                PickLadderHero();
                foe.Send("tos_fight_leave");
                Assert.True(m_battle.WaitFor("Someone left the match. This match won't be counted."), m_session.Screen());
                Assert.Contains("textUp \"Match ends in: ", m_session.Screen());
                Assert.True(m_battle.WaitFor("LeaveGame", 100), m_session.Screen());
                Assert.Contains("Lab_Score \"" + honor + "<color='#FFE300'>+0</color>\"", m_session.Screen());
                m_session.Click("PanelRaise/Top/LeaveGame");
                Assert.True(m_battle.WaitFor("PanelMain2"), m_session.Screen());
            }
        }

        /// <summary>Raises the player to the level the matches open at (GM), closing the level's tip.</summary>
        internal static void ReachMatchLevel(Session session)
        {
            while (PlayerSystem.roleData.level < ConfigMisc.GetInt("min_match_level"))
                GmTests.Run(session, "role", "level " + (PlayerSystem.roleData.level + 1));
            if (session.Screen().Contains("PanelLevelOpenTip"))
                session.Click("PanelLevelOpenTip/btnClose");
        }

        void PickLadderHero()
        {
            Assert.True(m_battle.WaitFor("PanelSelectHero", 60), m_session.Screen());
            m_session.Click("PanelSelectHero/count/Heros/content/btnHero1003");
            m_session.Frames(10);
            m_session.Click("PanelSelectHero/count/btnOK");
            Assert.True(m_battle.WaitFor("PanelSBattle"), m_session.Screen());
        }

        void CareerShowsScore(int score, int best)
        {
            m_session.Click("PanelHall/head");
            m_session.Frames(40);
            Assert.Matches("ItemCredit\\s+Val \"" + score + "\"", m_session.Screen());
            Assert.Matches("ItemMaxCredit\\s+Val \"" + best + "\"", m_session.Screen());
            m_session.Click("PanelCareerInfo/btnback");
            m_session.Frames(30);
        }

        // Chat in a battle: two chat lines show, an empty one is not sent, and a quick phrase goes to the team.
        [Fact]
        public void BattleChatShowsLinesAndQuickPhrase()
        {
            m_battle.PickHero(m_battle.EnterBattle());
            m_session.Click("PanelSBattle/BtnChat");
            m_session.Type("PanelSBattle/InputField", "hello team");
            m_session.Frames(30);
            m_session.Type("PanelSBattle/InputField", "");
            m_session.Frames(10);
            // lines sent within a few seconds of each other are held back by the chat's rate check
            m_session.Frames(150);
            m_session.Click("PanelSBattle/BtnChangeTeam");
            m_session.Type("PanelSBattle/InputField", "hello all");
            m_session.Frames(150);
            m_session.Click("PanelSBattle/BtnQuickInput");
            m_session.Frames(20);
            m_session.Click("PanelQuickInput/mask/anchor/content/ItemQuickInput(Clone)/Click");
            m_session.Frames(20);
            string screen = m_session.Screen();
            Assert.Contains("[Team]" + PlayerSystem.roleData.name + "(", screen);
            Assert.Matches("\\[Team\\][^\"]*：hello team", screen);
            Assert.Matches("\\[All\\][^\"]*：hello all", screen);
            Assert.Matches("\\[Team\\][^\"]*：Attack the objective!", screen);
            Assert.DoesNotMatch("：</color>", screen);
            m_battle.EndAndLeave();
        }

        // A friend's battle on the stand-in is listed in PlayBack's Friend tab and can be watched; the
        // watcher goes back to the hall when it ends.
        [Fact]
        public void FriendsBattleCanBeWatched()
        {
            m_session.LogIn();
            using (OtherClient other = new OtherClient(m_session.Server.Port))
            {
                server::GameServer.Player friend = other.LogIn(m_session.Server, "Watched1");
                AddFriend(friend.data.name);
                other.Send("tos_player_agree_fan", ("fan_id", PlayerSystem.roleId));
                m_session.Frames(20);
                other.Send("tos_player_start_match", ("match_type", "match#1"), ("rules", new[] { "ow" }));
                m_session.Click("PanelMain2/count/rightBarContent/btnPlayBack");
                m_session.Frames(60);
                m_session.Click("PanelPlayBack/WatchTabGroup/content/tabFriend");
                m_session.Frames(60);
                Assert.Contains("name \"" + friend.data.name + "\"", m_session.Screen());
                m_session.Click("PanelFriendWatch/ScrollDataGrid/content/line_tpl0/btn_playBack");
                Assert.True(m_battle.WaitFor("PanelWatch"), m_session.Screen());
                Assert.True(global::졶.WorldManager.singleton.IsWatch());
                other.Send("tos_player_gm", ("cmd", "end_fight"));
                Assert.True(m_battle.WaitFor("PanelMain2"), m_session.Screen());
            }
        }

        // In a room battle with a robot on each side, the settlement's menu on a robot's head offers the
        // report, on the player's own head it does not.
        [Fact]
        public void SettlementOffersReportOnRobotNotOnOwnHead()
        {
            m_session.LogIn();
            m_session.Click("PanelMain2/count/btnRoom");
            m_session.Frames(30);
            m_session.Click("PanelPersonRoom/addAi_1_Btn");
            m_session.Frames(30);
            m_session.Click("PanelPersonRoom/addAi_2_Btn");
            m_session.Frames(30);
            ConfigMallLine hero = Array.Find(ConfigManager.GetConfig<ConfigMall>().m_dataArr, l => l.SubType == "HERO");
            GmTests.Run(m_session, "item", "add_item " + hero.ItemId + " 1");
            m_session.Click("PanelPersonRoom/startMatchBtn");
            Assert.True(m_battle.WaitFor("PanelSelectHero"), m_session.Screen());
            m_battle.PickHero(hero);
            GmTests.Run(m_session, "fight", "end_fight");
            Assert.True(m_battle.WaitFor("NextPage [button]"), m_session.Screen());
            const string head = "PanelRaise/Center/EvaluateView/{0}/HeadBg/HeadBorder/HeadMask/HeadIcon";
            m_session.Click(string.Format(head, "MyTeamInfo/MyInfoBox0"));
            m_session.Frames(10);
            Assert.Contains("lookCareer [button]", m_session.Screen());
            Assert.DoesNotContain("report [button]", m_session.Screen());
            m_session.Click(string.Format(head, "EnemyTeamInfo/EnemyInfoBox0"));
            m_session.Frames(10);
            Assert.Contains("report [button]", m_session.Screen());
            LeaveRoom();
        }

        // The battle's result follows the camps' kills: the player kills the player of the other side, who
        // then ends the battle (GM) and loses it; the player's settlement shows the victory.
        [Fact]
        public void ResultGoesToTheCampWithMoreKills()
        {
            m_session.LogIn();
            using (OtherClient other = new OtherClient(m_session.Server.Port))
            {
                server::GameServer.Player foe = EnterRoomAgainst(other, "Loser1");
                Assert.Equal(0, m_session.Server.World.rooms[foe.roomId].pos[foe.id] % 2);
                HeroBase target = global::졶.WorldManager.singleton.GetHeroList().Find(h => h.heroData.pid == foe.id);
                for (int i = 0; i < 30 && target.heroData.alive; i++)
                    Assert.True(Player.Host.Hold("PanelSBattle/Aim", 10, m_session.Output));
                Assert.False(target.heroData.alive);
                other.Send("tos_player_gm", ("cmd", "end_fight"));
                Assert.True(m_battle.WaitFor("PanelRaise"), m_session.Screen());
                Assert.Contains("Result \"Victory\"", m_session.Screen());
                Assert.False(foe.history[0].is_win);
                LeaveRoom();
            }
        }

        /// <summary>A room battle against another player on side 2 (he has the first mall hero); the player picks it
        /// too unless pick is false.</summary>
        server::GameServer.Player EnterRoomAgainst(OtherClient other, string name, bool pick = true)
        {
            server::GameServer.Player foe = other.LogIn(m_session.Server, name);
            m_session.Click("PanelMain2/count/btnRoom");
            m_session.Frames(30);
            other.Send("tos_room_accept_invite", ("room_id", m_session.Server.World.Get(PlayerSystem.roleId).roomId));
            m_session.Frames(10);
            ConfigMallLine hero = Array.Find(ConfigManager.GetConfig<ConfigMall>().m_dataArr, l => l.SubType == "HERO");
            GmTests.Run(m_session, "item", "add_item " + hero.ItemId + " 1");
            m_session.Click("PanelPersonRoom/startMatchBtn");
            Assert.True(m_battle.WaitFor("PanelSelectHero"), m_session.Screen());
            other.Send("tos_fight_change_hero", ("hero_id", hero.HeroId));
            if (pick)
                m_battle.PickHero(hero);
            return foe;
        }

        void LeaveRoom()
        {
            m_battle.EndAndLeave("PanelPersonRoom");
            m_session.Click("PanelPersonRoom/back");
            m_session.Frames(10);
            m_session.Click("PanelTip/background/btnOk");
            Assert.True(m_battle.WaitFor("PanelMain2"), m_session.Screen());
        }

        // Another player's shots at the player lower the life on the player's HUD, to the server's life.
        [Fact]
        public void OtherPlayersHitLowersTheHudsLife()
        {
            m_session.LogIn();
            using (OtherClient other = new OtherClient(m_session.Server.Port))
            {
                EnterRoomAgainst(other, "Shooter1");
                int full = HeroMain.singleton.heroData.CurLife;
                other.Send("tos_fight_fire", ("bullet_id", 10211), ("firePos", new UnityEngine.Vector3(0f, 0f, 12f)), ("cameraRot", new short[0]), ("hitList", new[] { new[] { new p_hit_info { actorId = HeroMain.singleton.id } } }));
                m_session.Frames(10);
                // the Sniper Round's DamageMax (20) within DamageMaxDis: the foe fires from his place 12 m away
                Assert.Equal(full - 20, HeroMain.singleton.heroData.CurLife);
                Assert.Contains("Hp \"" + (full - 20) + "<size=14>", m_session.Screen());
                LeaveRoom();
            }
        }

        // A player who never picked a hero is not the play of the game (its fight video is the foe's), though
        // his side wins; he is left out of it and goes to the settlement.
        [Fact]
        public void PlayerWithoutHeroIsNotTheBest()
        {
            m_session.LogIn();
            using (OtherClient other = new OtherClient(m_session.Server.Port))
            {
                server::GameServer.Player foe = EnterRoomAgainst(other, "Best1", false);
                GmTests.Run(m_session, "fight", "end_fight");
                Assert.True(m_battle.WaitFor("PanelRaise"), m_session.Screen());
                Assert.Equal(foe.id, m_session.Server.World.videos[0].player.player_id);
                LeaveRoom();
            }
        }

        // In a battle with a teammate and a robot on the player's side, the scoreboard (Z) offers the vote
        // kick against each; the vote runs among the camp's players (robots don't vote: against the robot both
        // players vote, against the teammate the sponsor alone is the majority) and its result is shown and carried out.
        [Fact]
        public void VoteKickRunsToItsResult()
        {
            m_session.LogIn();
            using (OtherClient other = new OtherClient(m_session.Server.Port))
            {
                server::GameServer.Player mate = other.LogIn(m_session.Server, "Kicked1");
                server::GameServer.Player me = m_session.Server.World.Get(PlayerSystem.roleId);
                m_session.Click("PanelMain2/count/btnRoom");
                m_session.Frames(30);
                m_session.Click("PanelPersonRoom/addAi_1_Btn");
                m_session.Frames(30);
                other.Send("tos_room_accept_invite", ("room_id", me.roomId));
                other.Send("tos_room_change_side");
                m_session.Frames(10);
                ConfigMallLine hero = Array.Find(ConfigManager.GetConfig<ConfigMall>().m_dataArr, l => l.SubType == "HERO");
                GmTests.Run(m_session, "item", "add_item " + hero.ItemId + " 1");
                m_session.Click("PanelPersonRoom/startMatchBtn");
                Assert.True(m_battle.WaitFor("PanelSelectHero"), m_session.Screen());
                m_battle.PickHero(hero);
                // the rows: the player, the teammate, the robot
                foreach ((string row, string name) in new[] { ("ItemBattleRecord2", "Robot 1"), ("ItemBattleRecord1", mate.data.name) })
                {
                    Player.Host.Run("key Z", m_session.Output);
                    m_session.Frames(20);
                    m_session.Click("PanelBattleRecord/kickout_btn");
                    m_session.Frames(20);
                    m_session.Click("PanelBattleRecord/frame_jing/ScrollDataGrid/content/" + row + "/vote_btn");
                    m_session.Frames(20);
                    m_session.Click("PanelBattleKickReason/Button1");
                    m_session.Frames(20);
                    if (name == "Robot 1")
                        other.Send("tos_fight_vote_kick", ("pro_or_con", 1));
                    Assert.True(m_battle.WaitFor(name + " was kicked out."), m_session.Screen());
                    m_session.Click("PanelTransparentTip/ButtonR");
                }
                Assert.DoesNotContain(global::졶.WorldManager.singleton.GetHeroList(), h => h.heroData.pid < 0);
                Assert.True(mate.history.Count > 0 && mate.history[0].is_leave);
                LeaveRoom();
            }
        }

        // The settlement's personal page shows the battle's hero degree gain on the degree before it (the
        // battles played with the hero); the battle that reaches the first ConfigHeroDegree level (10) pops its rise.
        [Fact]
        public void SettlementShowsTheHerosDegreeGain()
        {
            ConfigMallLine hero = m_battle.EnterBattle();
            m_battle.PickHero(hero);
            server::GameServer.Player me = m_session.Server.World.Get(PlayerSystem.roleId);
            int before = me.history.Count(h => h.hero_id == hero.HeroId);
            GmTests.Run(m_session, "fight", "end_fight");
            Assert.True(m_battle.WaitFor("LeaveGame"), m_session.Screen());
            Assert.Contains("addDegree \"+1\"", m_session.Screen());
            Assert.Contains("currentDegree \"" + (before + 1) + "/", m_session.Screen());
            Assert.Equal(before + 1 == 10, m_session.Screen().Contains("PanelDegreeLevelUp"));
            m_session.Click("PanelRaise/Top/LeaveGame");
            Assert.True(m_battle.WaitFor("PanelMain2"), m_session.Screen());
        }
    }
}
