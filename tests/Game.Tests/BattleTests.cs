extern alias server;
using System;
using Xunit;

namespace Game.Tests
{
    // Jobs 11, 13 and 14: a quick match from the main hall, picking a hero in the battle, and the battle's end.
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

        // Job 11: quick match from the main hall searches, then enters a battle on the mode's map.
        [Fact]
        public void QuickMatchEntersABattle()
        {
            ConfigMallLine hero = EnterBattle();
            string screen = m_session.Screen();
            Assert.Contains("SceneName \"Harbor\"", screen);
            Assert.DoesNotContain("PanelMatchingTips", screen);
            PickHero(hero);
            EndAndLeave();
        }

        // Job 13: the picked hero is changed on the server and spawns alive at full life (the spawn's life comes after
        // the change) with its weapon loaded.
        [Fact]
        public void PickedHeroSpawnsArmed()
        {
            ConfigMallLine hero = EnterBattle();
            PickHero(hero);
            Assert.NotNull(HeroMain.singleton);
            Assert.Equal(hero.HeroId, HeroMain.singleton.heroData.heroCfgID);
            Assert.True(HeroMain.singleton.heroData.alive);
            Assert.Equal(1f, HeroMain.singleton.heroData.lifeRate);
            Assert.NotNull(HeroMain.singleton.weaponMgr.curWeapon);
            EndAndLeave();
        }

        // Job 14: the battle's end shows the result, counts the match and its win, and leads back to the hall.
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
    }
}
