extern alias server;
using System;
using Xunit;

namespace Game.Tests
{
    [Collection("game")]
    public class GuideTests
    {
        readonly Session m_session;

        public GuideTests(Session session) { m_session = session; }

        // A training row shows its mission's reward and starts its guide chapter; each guide page
        // shows its step's title and text, closing it moves on, and the last one starts the training battle, where
        // the guide ends. The battle played to its end (no settlement: back to the hall) makes the row's Claim,
        // which gives the reward; the row then shows it claimed.
        [Fact]
        public void TrainingGuideRunsItsBattleAndTheRowClaimsItsReward()
        {
            m_session.LogIn();
            BattleTests battle = new BattleTests(m_session);
            server::GameServer.Player me = m_session.Server.World.Get(PlayerSystem.roleId);
            ConfigMallLine hero = Array.Find(ConfigManager.GetConfig<ConfigMall>().m_dataArr, l => l.SubType == "HERO");
            GmTests.Run(m_session, "item", "add_item " + hero.ItemId + " 1");
            m_session.Click("PanelMain2/count/rightBarContent/btnTrain");
            m_session.Frames(20);
            Assert.Matches("ItemTrain0\\s+trainName \"Striker\"\\s+icon\\s+Reward\\s+Text \"100\"", m_session.Screen());
            m_session.Click("PanelHeroTrain/ScrollDataGrid/content/ItemTrain0");
            m_session.Frames(20);
            Assert.True(GuideManager.IsGuiding());
            string screen = m_session.Screen();
            Assert.Contains("title \"Striker training\"", screen);
            Assert.Contains("content \"Move with WASD and aim with the mouse.\"", screen);

            m_session.Click("PanelGuide/frame/btnClose");
            m_session.Frames(10);
            Assert.Contains("content \"Fire with the left button and reload with R.\"", m_session.Screen());

            m_session.Click("PanelGuide/frame/btnClose");
            Assert.True(battle.WaitFor("SceneName \"Training Ground\""), m_session.Screen());
            Assert.False(GuideManager.IsGuiding());
            battle.PickHero(hero);
            GmTests.Run(m_session, "fight", "end_fight");
            Assert.True(battle.WaitFor("PanelMain2"), m_session.Screen());

            m_session.Click("PanelMain2/count/rightBarContent/btnTrain");
            m_session.Frames(20);
            Assert.Contains("Text \"Claim\"", m_session.Screen());
            int coin = me.data.coin;
            m_session.Click("PanelHeroTrain/ScrollDataGrid/content/ItemTrain0/Get");
            m_session.Frames(20);
            Assert.Contains("count \"Goldx100\"", m_session.Screen());
            Assert.Equal(coin + 100, me.data.coin);
            m_session.Click("PanelRewardItemTipsWithEffect/sure");
            m_session.Frames(10);
            Assert.Matches("ItemTrain0\\s+trainName \"Striker\"\\s+icon\\s+hasget", m_session.Screen());
            m_session.Click("PanelHeroTrain/close");
            m_session.Frames(10);
        }

        // The new player's "Guide" chapter (started as PanelGuideAsk's yes starts it) leads by
        // clicks through its welcome page, the new-hand sign-in it opens and claims, and the daily missions.
        [Fact]
        public void NewPlayerGuideRunsToItsEndByClicks()
        {
            m_session.LogIn();
            server::GameServer.Player me = m_session.Server.World.Get(PlayerSystem.roleId);
            GuideManager.StartChapterName("Guide");
            m_session.Frames(10);
            Assert.Contains("title \"Welcome\"", m_session.Screen());
            m_session.Click("PanelGuide/frame/btnClose");
            m_session.Frames(20);
            Assert.True(UIManager.IsOpen<PanelNewHandSignIn>());
            m_session.Click("PanelNewHandSignIn/root/right/btn_get");
            m_session.Frames(20);
            Assert.Equal(1, me.signins[6].signined_times);
            Assert.True(GuideManager.IsGuiding());
            m_session.Click("PanelRewardItemTipsWithEffect/sure");
            m_session.Click("PanelMain2/count/downBarContent/btnDailyTask");
            m_session.Frames(20);
            Assert.False(GuideManager.IsGuiding());
            Assert.True(UIManager.IsOpen<PanelMissionAndAchieve>());
            m_session.Click("PanelMissionAndAchieve/btnback");
            m_session.Frames(10);
        }

        // The "Setting" chapter opens the fire-mode guide page; picking steady fire and closing it ends the guide.
        [Fact]
        public void SettingGuideEndsWhenItsPageIsClosed()
        {
            m_session.LogIn();
            GuideManager.StartChapterName("Setting");
            m_session.Frames(10);
            Assert.True(UIManager.IsOpen<PanelGuideSetting>());
            m_session.Click("PanelGuideSetting/frame/shotSetGroup/noMovingshot/Button");
            m_session.Frames(5);
            Assert.True(GuideManager.IsGuiding());
            Assert.True(UnityEngine.GameObject.Find("PanelGuideSetting/frame/shotSetGroup/noMovingshot").GetComponent<UnityEngine.UI.Toggle>().isOn);
            m_session.Click("PanelGuideSetting/btnClose");
            m_session.Frames(5);
            Assert.False(GuideManager.IsGuiding());
            Assert.False(UIManager.IsOpen<PanelGuideSetting>());
        }
    }
}
