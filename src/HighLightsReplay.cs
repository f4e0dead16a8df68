/*
 * Plays back a recorded highlight for the hero named by a toc_fight_show_time message, as one
 * replay mode run by ReplayManager. Prepare stops the running progress, clears die stamps, turns
 * the time-scale state on, destroys all panels and opens PanelPlayOfTheGame. HandleProto fills
 * that panel while the stage is still Prepare. Start then switches to the battle view and
 * schedules a fade, and Stop and Skip both end through Finish.
 */
using DG.Tweening;

public class HighLightsReplay : IReplay
{
    public const float DelayTime = 3f;

    override public void Release()
    {
    }

    override public void Start()
    {
        PanelBlack black = UIManager.PopPanel<PanelBlack>(null, false, null, false, LayerType.Chat, false, 1);
        black.Flash();
        var panel = UIManager.GetPanel<PanelPlayOfTheGame>();
        if(panel != null)
        {
            panel.ShowInterludeOrReplay(false);
        }

        UIManager.ShowPanel<PanelSBattle>(null, true);

        AudioManager.PlayBgMusic("bestofgame");

        float endPlayerTime = BattleRecordManager.singleton.recordPlayer.totalTime;
        // The fade is timed against the record player's length. With a totalTime of 12 it starts
        // at 11, plays the black panel forward for 2 and hides the panel when that is done.
        TimerManager.SetTimeOut(endPlayerTime - 1, () =>
        {
            // Finish destroys every panel, so a timer that fires after the replay has ended finds
            // PanelSBattle closed and does nothing.
            if (UIManager.IsOpen<PanelSBattle>())
            {
                black = UIManager.PopPanel<PanelBlack>(null, false, null, false, LayerType.Chat, false, 1);
                black.PlayForward(2, black.HidePanel);
            }
        });
    }

    override public void Stop()
    {
        Finish();
    }

    override public void Prepare()
    {
        ProgressForm.singleton.ForceStop();

        HeroBase.ClearDieStamp();
        ProgressForm.singleton.SetTimeScaleState(true);
        //卸载资源
        UIManager.DestroyAllPanel();

        UIManager.PopPanel<PanelPlayOfTheGame>(null, true, null, false, LayerType.POP, true);
    }

    override public void HandleProto(object obj)
    {
        var proto = obj as toc_fight_show_time;
        if (proto == null){ return; }

        var heroID = proto.actor_id;
        HeroBase hero = global::졶.WorldManager.singleton.GetHero(heroID);
        if (hero != null)
        {
            WatchManager.singleton.EndWatch();
            WatchManager.singleton.SwitchViewMode(EWatchViewMode.FV);
            //视角
            WatchManager.singleton.SetFollowInfo(hero.heroData.id, hero.heroData.camp, true);

            string playerName = "";
            if (BattleDataCenter.singleton.playerDic.ContainsKey(hero.id))
            {
                playerName = BattleDataCenter.singleton.playerDic[hero.id].name;
            }

            // The panel may only be filled during Prepare. Outside that stage the message is
            // logged, and any recording still running is dropped with StopRecord.
            if(ReplayManager.singleton.replayStage != ReplayStageEnum.Prepare)
            {
                Logger.Error("replayStage is not Prepare, replayStage:" + ReplayManager.singleton.replayStage);
                if (BattleRecordManager.singleton.isRecording)
                {
                    BattleRecordManager.singleton.StopRecord();
                }
                return;
            }

            var panel = UIManager.GetPanel<PanelPlayOfTheGame>();
            if (panel != null)
            {
                // Parameter order is player name (empty when the hero has no playerDic entry),
                // display name, model config, weapon skin config, an empty reason, and the title.
                panel.SetParams(new object[]
                {
                    playerName,
                    hero.heroCfg.DispName,
                    hero.heroModelCfg,
                    hero.weaponMgr.curWeapon.modelUnitMgr.weaponSkinConifg,
                    "" ,"Highlight Performance",
                });

                if (panel.IsOpen())
                {
                    panel.RefreshUI();
                    panel.ShowInterludeOrReplay(true);
                }
            }
        }
    }

    override public void Skip()
    {
        Finish();
    }

    private void Finish()
    {
        AudioManager.StopBgMusic();
        //卸载资源
        UIManager.DestroyAllPanel();

        //退出战斗(观战之类一样需要通知服务器)
        NetClient.Send(new tos_fight_leave());
    }
}
