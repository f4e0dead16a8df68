/*
 * Coordinates replays. It maps each ReplayModeEnum to one IReplay instance and tracks the current
 * mode and stage. A prepare_video message picks the mode from video_type and calls Prepare on that
 * mode. Start, stop and skip messages then move the stage and call the matching method on the
 * current replay. Show-time messages are captured into a highlights recording or, during playback,
 * forwarded to the current replay along with play-of-the-game info. Init builds the map and
 * registers with NetHandlerRegistry, and Release undoes both.
 */
using System.Collections.Generic;

public class ReplayManager
{
    public static ReplayManager singleton;

    private ReplayStageEnum m_replayStage;
    private Dictionary<ReplayModeEnum, IReplay> m_replayMap;
    private IReplay m_curReplay;
    private ReplayModeEnum m_replayType = ReplayModeEnum.None;

    /// <summary>
    /// A new instance first releases the previous singleton, so that instance's handlers are
    /// unregistered before this one takes over.
    /// </summary>
    public ReplayManager()
    {
        if (singleton != null)
        {
            singleton.Release();
            singleton = null;
        }

        singleton = this;
    }

    public void Init()
    {
        m_replayType = ReplayModeEnum.None;
        m_replayStage = ReplayStageEnum.Stop;

        InitReplayMap();
        InitReplayMap(true);
        NetHandlerRegistry.Register(this);
    }

    private void InitReplayMap()
    {
        m_replayMap = new Dictionary<ReplayModeEnum, IReplay>();
        m_replayMap.Add(ReplayModeEnum.PlayOfTheGame, new PlayOfTheGameReplay());
        m_replayMap.Add(ReplayModeEnum.HighLights, new HighLightsReplay());
    }

    public void Release()
    {
        m_replayType = ReplayModeEnum.None;
        m_replayStage = ReplayStageEnum.Stop;

        foreach (var item in m_replayMap)
        {
            item.Value.Release();
        }
        m_replayMap.Clear();

        InitReplayMap(false);
        NetHandlerRegistry.Unregister(this);
    }

    private void InitReplayMap(bool init)
    {
    }

    private void ChangeStage(ReplayStageEnum stage)
    {
        m_replayStage = stage;
    }

    private void ChangeReplayType(ReplayModeEnum type)
    {
        m_replayType = type;
        // For a type missing from the map, TryGetValue leaves m_curReplay null. Stage changes then
        // still happen but call nothing.
        m_replayMap.TryGetValue(type, out m_curReplay);
    }

    private void ChangeToPrepareStage()
    {
        // The stage is set before Prepare runs, and each replay's HandleProto accepts data only
        // while it stays Prepare.
        ChangeStage(ReplayStageEnum.Prepare);
        if (m_curReplay != null)
        {
            m_curReplay.Prepare();
        }
    }

    private void ChangeToStartStage()
    {
        ChangeStage(ReplayStageEnum.Start);
        if (m_curReplay != null)
        {
            m_curReplay.Start();
        }
    }

    private void ChangeToStopStage()
    {
        ChangeStage(ReplayStageEnum.Stop);
        if (m_curReplay != null)
        {
            m_curReplay.Stop();
        }
    }

    private void ChangeToSkipStage()
    {
        ChangeStage(ReplayStageEnum.Skip);
        if (m_curReplay != null)
        {
            m_curReplay.Skip();
        }
    }

    public void ForceStop()
    {
        // Unlike a stop message, this calls Stop without a stage change and then drops the current
        // replay, so later messages reach no replay.
        if (m_curReplay != null)
        {
            m_curReplay.Stop();
            m_curReplay = null;
        }

        m_replayType = ReplayModeEnum.None;
        m_replayStage = ReplayStageEnum.Stop;
    }

    private void Toc_fight_start_video(toc_fight_start_video proto)
    {
        ChangeToStartStage();
    }

    private void Toc_fight_stop_video(toc_fight_stop_video proto)
    {
        ChangeToStopStage();
    }

    private void Toc_fight_prepare_video(toc_fight_prepare_video proto)
    {
        ChangeReplayType((ReplayModeEnum)proto.video_type);
        ChangeToPrepareStage();
    }

    private void Toc_fight_skip_video(toc_fight_skip_video proto)
    {
        ChangeToSkipStage();
    }

    private void Toc_fight_show_time(toc_fight_show_time proto)
    {
        // While recording, only a HighLightsWriter captures the ids. During playback the message
        // goes to the current replay instead.
        if (BattleRecordManager.singleton.isRecording)
        {
            var writer = BattleRecordManager.singleton.recordWriter as HighLightsWriter;
            if (writer != null)
            {
                writer.CaptureProto(proto.start_id, proto.end_id, proto.actor_id, proto.hero_id);
            }
        }
        else if (BattleRecordManager.singleton.isPlaying)
        {
            if (m_curReplay != null)
            {
                m_curReplay.HandleProto(proto);
            }
        }
    }

    private void Toc_fight_play_of_the_game_info(toc_fight_play_of_the_game_info proto)
    {
        if (m_curReplay != null)
        {
            m_curReplay.HandleProto(proto);
        }
    }

    public ReplayModeEnum replayType
    {
        get { return m_replayType; }
    }

    public ReplayStageEnum replayStage
    {
        get { return m_replayStage; }
    }
}
