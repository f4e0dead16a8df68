/*
 * Shows the play of the game chosen by the server and records it when possible. Prepare saves the
 * time-scale state and the main hero id, resets the UI, and starts recording unless a record is
 * being played back. HandleProto fills the panel and decides whether that recording is kept. Start
 * runs the presentation and schedules a fade, and Stop keeps the recording while Skip discards it,
 * both before Finish. Finish restores the saved state, sends tos_fight_leave and, in a live match,
 * shows settlement. Then ispost blocks Start and Finish until the next Prepare.
 */
using DG.Tweening;
using UnityEngine;

public class PlayOfTheGameReplay : IReplay
{
    public const float DelayTime = 3f;
    /// <summary>
    /// Main hero id saved in Prepare. HandleProto uses it to record only that hero's play, and
    /// Finish uses it to restore heroMainID and heroMainCamp.
    /// </summary>
    private int pid;
    /// <summary>
    /// Time-scale state as it was before Prepare forced it on.
    /// </summary>
    private bool chs;
    private bool ispost = false;
    /// <summary>
    /// Id of the pending fade timer, or 0 when there is none.
    /// </summary>
    private int timeID;

    public PlayOfTheGameReplay()
    {
    }

    override public void Release()
    {
    }

    override public void Prepare()
    {
        // Both values are read before ForceStop and SetTimeScaleState change them.
        chs = ProgressForm.singleton.GetTimeScaleState();
        pid = BattleDataCenter.singleton.heroMainID;

        ProgressForm.singleton.ForceStop();

        HeroBase.ClearDieStamp();
        ProgressForm.singleton.SetTimeScaleState(true);
        //卸载资源
        UIManager.DestroyAllPanel();

        UIManager.PopPanel<PanelPlayOfTheGame>(null, true, null, false, LayerType.POP, true);

        ispost = false;

        if (!BattleRecordManager.singleton.isPlaying)
        {
            BattleRecordManager.singleton.StartRecord(BattleRecordEnum.PlayOfTheGame);
        }
    }

    override public void Start()
    {
        if (ispost) { return; }
        PanelBlack black = UIManager.PopPanel<PanelBlack>(null, false, null, false, LayerType.Chat, false, 1);
        black.Flash();
        var panel = UIManager.GetPanel<PanelPlayOfTheGame>();
        if (panel != null)
        {
            panel.ShowInterludeOrReplay(false);
        }

        UIManager.ShowPanel<PanelSBattle>(null, true);

        AudioManager.PlayBgMusic("bestofgame");

        float toStopTime = 0;
        // During playback the fade uses the record's length. Live, it uses the config's Time_video
        // minus DelayTime, so Time_video 15 gives 12 and the timer fires at 11.
        if (BattleRecordManager.singleton.isPlaying)
        {
            toStopTime = BattleRecordManager.singleton.recordPlayer.totalTime;
        }
        else
        {
            var actionData = BattleRecordManager.singleton.battleRecordCfg;
            if (actionData != null)
            {
                toStopTime = actionData.Time_video - DelayTime;
            }
        }

        timeID = TimerManager.SetTimeOut(toStopTime - 1, () =>
        {
            if (UIManager.IsOpen<PanelSBattle>())
            {
                black = UIManager.PopPanel<PanelBlack>(null, false, null, false, LayerType.Chat, false, 1);
                black.PlayForward(2, null);
            }
        });
    }

    override public void Stop()
    {
        if (BattleRecordManager.singleton.isRecording)
        {
            // A replay that ran to its end keeps the recording with EndRecord, while Skip drops it
            // with StopRecord.
            BattleRecordManager.singleton.EndRecord();
        }

        Finish();
    }

    override public void Skip()
    {
        if (BattleRecordManager.singleton.isRecording)
        {
            //跳过时，录制内容不完整，放弃录制
            BattleRecordManager.singleton.StopRecord();
        }

        Finish();
    }

    private void Finish()
    {
        if (ispost) { return; }

        // The pending fade is cancelled so it cannot fire into the UI that comes after the replay.
        if (timeID != 0)
        {
            TimerManager.RemoveTimeOut(timeID);
            timeID = 0;
        }

        // This restores the time scale state saved in Prepare, then the main camp and main hero
        // from the hero saved as pid.
        ProgressForm.singleton.SetTimeScaleState(chs);
        HeroBase heroBase = global::졶.WorldManager.singleton.GetHero(pid);
        if (heroBase != null)
        {
            BattleDataCenter.singleton.heroMainCamp = heroBase.heroData.camp;
            BattleDataCenter.singleton.heroMainID = heroBase.id;
        }

        AudioManager.StopBgMusic();
        //卸载资源
        UIManager.DestroyAllPanel();

        //退出战斗(观战之类一样需要通知服务器)
        NetClient.Send(new tos_fight_leave());
        // The cached settlement is shown only in a live match, and only when one exists.
        if (!BattleRecordManager.singleton.isPlaying)
        {
            if(PanelRaise.cache_fight_end_settle != null)
            {
                UIManager.ShowPanel<PanelRaise>(new object[] { PanelRaise.cache_fight_end_settle, }, true);
                UISystem.RefreshEndSettleReward();
            }
        }
        // Set last, so a second Stop or Skip, or a late Start, returns at once until Prepare
        // clears it.
        ispost = true;
    }

    override public void HandleProto(object obj)
    {
        var proto = obj as toc_fight_play_of_the_game_info;
        if (proto == null)
        {
            return;
        }
        HeroBase hero = global::졶.WorldManager.singleton.GetHero(proto.actor_id);
        if (hero != null)
        {
            WatchManager.singleton.EndWatch();
            WatchManager.singleton.SwitchViewMode(EWatchViewMode.FV);
            //视角
            WatchManager.singleton.SetFollowInfo(proto.actor_id, hero.heroData.camp, true);

            string playerName = "";
            if (BattleDataCenter.singleton.playerDic.ContainsKey(hero.id))
            {
                playerName = BattleDataCenter.singleton.playerDic[hero.id].name;
            }

            if(ReplayManager.singleton.replayStage != ReplayStageEnum.Prepare)
            {
                Logger.Error("replayStage is not Prepare, replayStage:" + ReplayManager.singleton.replayStage);
                if (BattleRecordManager.singleton.isRecording)
                {
                    BattleRecordManager.singleton.StopRecord();
                }
                return;
            }

            if (BattleRecordManager.singleton.isRecording)
            {
                // Only a play by the hero saved in pid is stored, with proto.reason as a custom
                // parameter. A play by anyone else ends the recording.
                if (hero.id == pid)
                {
                    BattleRecordManager.singleton.recordWriter.SetHero(hero.heroData.pid, hero.id, hero.heroData.heroCfgID);
                    BattleRecordManager.singleton.recordWriter.AddCustomParam(proto.reason);
                }
                else
                {
                    BattleRecordManager.singleton.StopRecord();
                }
            }

            var panel = UIManager.GetPanel<PanelPlayOfTheGame>();
            if (panel != null)
            {
                panel.SetParams(new object[]
                {
                    playerName,
                    hero.heroCfg.DispName,
                    hero.heroModelCfg,
                    hero.weaponMgr.curWeapon.modelUnitMgr.weaponSkinConifg,
                    proto.reason ,"Best Performance",
                });

                if (panel.IsOpen())
                {
                    panel.RefreshUI();
                    panel.ShowInterludeOrReplay(true);
                }
            }
        }
        else
        {
            Logger.Error("Toc_fight_play_of_the_game_info Can't find Hero:" + proto.actor_id);
            // With no hero to show, the manager's ForceStop runs Stop, and so Finish. It does this
            // only while this mode is current and unfinished. Any recording still running is then
            // dropped.
            if (!ispost && ReplayManager.singleton.replayType == ReplayModeEnum.PlayOfTheGame)
            {
                ReplayManager.singleton.ForceStop();
            }
            if (BattleRecordManager.singleton.isRecording)
            {
                BattleRecordManager.singleton.StopRecord();
            }
        }
    }
}
