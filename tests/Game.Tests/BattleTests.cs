extern alias server;
using System;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // A quick match from the main hall, picking a hero in the battle, and the battle's end; a room
    // battle's occupation HUD and an attack_rank round's score.
    [Collection("game")]
    public class BattleTests
    {
        readonly Session m_session;

        public BattleTests(Session session) { m_session = session; }

        internal bool WaitFor(string text, int rounds = 40)
        {
            for (int i = 0; i < rounds && !m_session.Screen().Contains(text); i++)
                m_session.Frames(50);
            return m_session.Screen().Contains(text);
        }

        /// <summary>Owns a hero (GM), starts a quick match and waits for the hero pick; returns the hero's mall row.</summary>
        internal ConfigMallLine EnterBattle()
        {
            m_session.LogIn();
            ConfigMallLine hero = Array.Find(ConfigManager.GetConfig<ConfigMall>().m_dataArr, l => l.SubType == "HERO");
            GmTests.Run(m_session, "item", "add_item " + hero.ItemId + " 1");
            m_session.Click("PanelMain2/count/btnPVP");
            m_session.Frames(10);
            Assert.Contains("PanelMatchingTips", m_session.Screen());
            Assert.True(WaitFor("PanelSelectHero"), m_session.Screen());
            return hero;
        }

        internal void PickHero(ConfigMallLine hero)
        {
            m_session.Click("PanelSelectHero/count/Heros/content/btnHero" + hero.HeroId);
            m_session.Frames(20);
            m_session.Click("PanelSelectHero/count/btnOK");
            Assert.True(WaitFor("PanelSBattle"), m_session.Screen());
            m_session.Frames(100);
        }

        /// <summary>Ends the battle (GM), turns to the settlement's second page and leaves to the main hall.</summary>
        internal void EndAndLeave(string back = "PanelMain2")
        {
            GmTests.Run(m_session, "fight", "end_fight");
            Assert.True(WaitFor("PanelRaise"), m_session.Screen());
            // the evaluate page turns to the personal page after the rule's rating time
            Assert.True(WaitFor("LeaveGame"), m_session.Screen());
            m_session.Click("PanelRaise/Top/LeaveGame");
            Assert.True(WaitFor(back), m_session.Screen());
        }

        // Quick match from the main hall searches, then enters a battle on the mode's map; back in the hall, a
        // mouse press plays the pointer's trail effect (UI_shubiao01) where the button went down.
        [Fact]
        public void QuickMatchEntersABattle()
        {
            ConfigMallLine hero = EnterBattle();
            string screen = m_session.Screen();
            Assert.Contains("SceneName \"Harbor\"", screen);
            Assert.DoesNotContain("PanelMatchingTips", screen);
            PickHero(hero);
            EndAndLeave();
            Assert.True(Player.Host.Drag(new[] { "PanelMain2/PanelModelMain/dragArea", "0", "0", "1" }, m_session.Output), m_session.Output.ToString());
            GameObject trail = Player.Host.Find("loadingLayer/UI_shubiao01(Clone)");
            Assert.True(trail != null, m_session.Screen());
            Assert.True(Vector3.Distance(UIManager.m_uiCamera.ScreenToWorldPoint(Input.mousePosition), trail.transform.position) < 0.01f);
        }

        // The picked hero's weapons are listed in the pick panel; it is changed on the server and spawns alive at
        // full life (the spawn's life comes after the change) with its weapon loaded.
        [Fact]
        public void PickedHeroSpawnsArmed()
        {
            ConfigMallLine hero = EnterBattle();
            m_session.Click("PanelSelectHero/count/Heros/content/btnHero" + hero.HeroId);
            m_session.Frames(10);
            int weapons = ConfigManager.GetConfig<ConfigHero>().GetLine(hero.HeroId).Weapons.Length;
            for (int i = 0; i < weapons; i++)
                Assert.True(Player.Host.Find("PanelSelectHero/count/Weapons/item" + i) != null, m_session.Screen());
            PickHero(hero);
            Assert.NotNull(HeroMain.singleton);
            Assert.Equal(hero.HeroId, HeroMain.singleton.heroData.heroCfgID);
            Assert.True(HeroMain.singleton.heroData.alive);
            Assert.Equal(1f, HeroMain.singleton.heroData.lifeRate);
            Assert.NotNull(HeroMain.singleton.weaponMgr.curWeapon);
            EndAndLeave();
        }

        // The battle's end shows the result, counts the match and its win, and leads back to the hall.
        [Fact]
        public void BattleEndShowsResultAndCounts()
        {
            PickHero(EnterBattle());
            server::GameServer.Player me = m_session.Server.World.Get(PlayerSystem.roleId);
            int matches = me.matchCount, wins = me.winCount;
            GmTests.Run(m_session, "fight", "end_fight");
            Assert.True(WaitFor("PanelRaise"), m_session.Screen());
            Assert.Contains("Result \"Victory\"", m_session.Screen());
            Assert.Equal(matches + 1, me.matchCount);
            Assert.Equal(wins + 1, me.winCount);
            // the evaluate page turns to the personal page after the rule's rating time
            Assert.True(WaitFor("LeaveGame"), m_session.Screen());
            m_session.Click("PanelRaise/Top/LeaveGame");
            Assert.True(WaitFor("PanelMain2"), m_session.Screen());
        }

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
        void StartAndPick()
        {
            m_session.Click("PanelPersonRoom/startMatchBtn");
            Assert.True(WaitFor("PanelSelectHero"), m_session.Screen());
            m_session.Click("PanelSelectHero/count/Heros/content/btnHero1003");
            m_session.Frames(10);
            m_session.Click("PanelSelectHero/count/btnOK");
            Assert.True(WaitFor("PanelSBattle"), m_session.Screen());
            m_session.Frames(90);
        }

        void LeaveRoom()
        {
            m_session.Click("PanelPersonRoom/back");
            m_session.Frames(5);
            m_session.Click("PanelTip/background/btnOk");
            m_session.Frames(20);
        }

        // The occupation HUD of a Payload battle starts with no point held, in the second battle
        // too (its panel is then at hand before the point's state comes, which carries the point's control time).
        [Fact]
        public void OccupationHudStartsAtZero()
        {
            EnterCompetitionRoom(0);
            Assert.Equal("ow", RoomModel.RoomInfo.rule);
            for (int i = 0; i < 2; i++)
            {
                StartAndPick();
                Assert.Contains("MyRate \"0%\"\n          OtherRate \"0%\"", m_session.Screen());
                m_session.Click("PanelSBattle/setting_btn");
                m_session.Frames(30);
                m_session.Click("PanelParamSetting/frame/quit");
                m_session.Frames(10);
                m_session.Click("PanelTip/background/btnOk");
                Assert.True(WaitFor("PanelPersonRoom"), m_session.Screen());
            }
            LeaveRoom();
        }

        // A room battle on the Competition group's attack_rank rule ends its round in PanelRankScore with
        // each camp's score, its kills: the player's 1 (the robot killed) and the robot's side's 0, on its board
        // before the play of the game.
        [Fact]
        public void AttackRankBattleShowsRankScore()
        {
            EnterCompetitionRoom(2);
            Assert.Equal("attack_rank", RoomModel.RoomInfo.rule);
            StartAndPick();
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
            // its board (bg: the title and both scores) comes in after the round label, before the play of the game
            string screen = m_session.Screen();
            for (int i = 0; i < 60 && !screen.Contains("PanelRankScore\n      bg") && !screen.Contains("PanelPlayOfTheGame"); i++)
            {
                m_session.Frames(5);
                screen = m_session.Screen();
            }
            Assert.Contains("PanelRankScore\n      bg\n        Text \"Score\"", screen);
            Assert.Contains("myScore\n        enemyScore", screen);
            Assert.True(WaitFor("LeaveGame"), m_session.Screen());
            m_session.Click("PanelRaise/Top/LeaveGame");
            Assert.True(WaitFor("PanelPersonRoom"), m_session.Screen());
            LeaveRoom();
        }
    }
}
