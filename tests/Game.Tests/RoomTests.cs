extern alias server;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Job 11, rooms: the main hall's room button makes the player the leader of a new room; leaving it closes the room;
    // a room battle's occupation HUD (jobs 11, 13) and an attack_rank round's score (job 20).
    [Collection("game")]
    public class RoomTests
    {
        readonly Session m_session;

        public RoomTests(Session session) { m_session = session; }

        /// <summary>A room on the Competition group's mode at index mode (its rows as ConfigGameRule lists them:
        /// Payload, Payload Training, Attack Rank) with a robot on side 2.</summary>
        void EnterCompetitionRoom(int mode)
        {
            m_session.LogIn();
            m_session.Click("PanelMain2/count/btnRoom");
            m_session.Frames(30);
            m_session.Click("PanelPersonRoom/modeBtn");
            m_session.Frames(10);
            foreach (string pick in new[] { "model_1/content/render0", "model_2/content/render1", "model_1/content/render1", "model_2/content/render" + mode, "modeBtn" })
            {
                m_session.Click("PanelPersonRoom/" + pick);
                m_session.Frames(10);
            }
            m_session.Click("PanelPersonRoom/addAi_2_Btn");
            m_session.Frames(30);
        }

        /// <summary>Starts the room's battle and picks the week's free hero (Medic).</summary>
        void StartAndPick(BattleTests battle)
        {
            m_session.Click("PanelPersonRoom/startMatchBtn");
            Assert.True(battle.WaitFor("PanelSelectHero"), m_session.Screen());
            m_session.Click("PanelSelectHero/count/Heros/content/btnHero1003");
            m_session.Frames(10);
            m_session.Click("PanelSelectHero/count/btnOK");
            Assert.True(battle.WaitFor("PanelSBattle"), m_session.Screen());
            m_session.Frames(90);
        }

        void LeaveRoom()
        {
            m_session.Click("PanelPersonRoom/back");
            m_session.Frames(5);
            m_session.Click("PanelTip/background/btnOk");
            m_session.Frames(20);
        }

        // Jobs 11 and 13: the occupation HUD of a Payload battle starts with no point held, in the second battle
        // too (its panel is then at hand before the point's state comes, which carries the point's control time).
        [Fact]
        public void OccupationHudStartsAtZero()
        {
            BattleTests battle = new BattleTests(m_session);
            EnterCompetitionRoom(0);
            Assert.Equal("ow", RoomModel.RoomInfo.rule);
            for (int i = 0; i < 2; i++)
            {
                StartAndPick(battle);
                Assert.Contains("MyRate \"0%\"\n          OtherRate \"0%\"", m_session.Screen());
                m_session.Click("PanelSBattle/setting_btn");
                m_session.Frames(30);
                m_session.Click("PanelParamSetting/frame/quit");
                m_session.Frames(10);
                m_session.Click("PanelTip/background/btnOk");
                Assert.True(battle.WaitFor("PanelPersonRoom"), m_session.Screen());
            }
            LeaveRoom();
        }

        // Job 20: a room battle on the Competition group's attack_rank rule ends its round in PanelRankScore with
        // each camp's score, its kills: the player's 1 (the robot killed) and the robot's side's 0.
        [Fact]
        public void AttackRankBattleShowsRankScore()
        {
            BattleTests battle = new BattleTests(m_session);
            EnterCompetitionRoom(2);
            Assert.Equal("attack_rank", RoomModel.RoomInfo.rule);
            StartAndPick(battle);
            HeroBase robot = global::졶.WorldManager.singleton.GetHeroList().Find(h => h != HeroMain.singleton);
            for (int i = 0; i < 30 && robot.heroData.alive; i++)
                Assert.True(Player.Host.Hold("PanelSBattle/Aim", 10, m_session.Output));
            Assert.False(robot.heroData.alive);
            // the round result shows until the play of the game takes the screen: it is looked for frame by frame
            Assert.True(EngineHost.ClickGui("GM") && EngineHost.ClickGui("fight") && EngineHost.ClickGui("end_fight"));
            for (int i = 0; i < 60 && !UIManager.IsOpen<PanelRankScore>(); i++)
                m_session.Frames(1);
            Assert.True(EngineHost.ClickGui("GM"));
            Assert.True(UIManager.IsOpen<PanelRankScore>(), m_session.Screen());
            // the scores are the board's number sprites (art, not here), named by the panel's first two values
            object[] shown = UIManager.GetPanel<PanelRankScore>().m_params;
            Assert.Equal(new object[] { 1, 0 }, new[] { shown[0], shown[1] });
            Assert.True(battle.WaitFor("LeaveGame"), m_session.Screen());
            m_session.Click("PanelRaise/Top/LeaveGame");
            Assert.True(battle.WaitFor("PanelPersonRoom"), m_session.Screen());
            LeaveRoom();
        }

        [Fact]
        public void CreatedRoomShowsItsLeaderAndClosesWhenLeft()
        {
            m_session.LogIn();
            server::GameServer.World world = m_session.Server.World;
            int rooms = world.rooms.Count;
            m_session.Click("count/btnRoom");
            m_session.Frames(20);
            Assert.Equal(rooms + 1, world.rooms.Count);
            Assert.True(UIManager.IsOpen<PanelPersonRoom>());
            Assert.True(RoomModel.InRoom);
            Assert.Contains(world.rooms.Values, r => r.leader == PlayerSystem.roleId);
            m_session.Click("PanelPersonRoom/back");
            m_session.Frames(5);
            m_session.Click("PanelTip/background/btnOk");
            m_session.Frames(20);
            Assert.Equal(rooms, world.rooms.Count);
            Assert.False(RoomModel.InRoom);
            Assert.False(UIManager.IsOpen<PanelPersonRoom>());
        }

        // Job 11: street mode's filter is saved with its four mode groups picked (ConfigMisc jokematch_group_num).
        [Fact]
        public void StreetModeFilterSavesWithFourGroups()
        {
            m_session.LogIn();
            if (PlayerSystem.roleData.level < 3)
                NetClient.Send(new tos_player_gm { cmd = "level 3" });
            m_session.Frames(10);
            if (m_session.Screen().Contains("PanelLevelOpenTip"))
                m_session.Click("PanelLevelOpenTip/btnClose");
            m_session.Click("count/btnJieji");
            m_session.Frames(30);
            m_session.Click("PanelStreetMode/BigStreetMode/Button");
            m_session.Frames(30);
            // all groups off, then all on
            m_session.Click("PanelStreetModeGroup/frame/allmode");
            m_session.Click("PanelStreetModeGroup/frame/allmode");
            m_session.Click("PanelStreetModeGroup/frame/ButtonSure");
            m_session.Frames(10);
            string screen = m_session.Screen();
            m_session.Click("PanelStreetMode/btnback");
            m_session.Frames(20);
            Assert.DoesNotContain("PanelStreetModeGroup\n", screen);
            Assert.Equal(new[] { "killall", "team_pvp", "ow", "ow_teach" }, PanelStreetMode.rule);
        }
    }
}
