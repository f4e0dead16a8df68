/*
 * Playback for normal-match records. It uses the highlight player's loading wait and timed replay,
 * but after scene load it sends play-of-the-game info instead of show-time.
 */
namespace 战报播放
{
    /// <summary>
    /// 对局激烈回放
    /// </summary>
    class PlayOfTheGamePlayer : HighLightsPlayer
    {
        protected override void OnBattleSceneLoaded()
        {
            // Sets Playing directly instead of calling the base, so no show-time message is sent.
            m_status = PlayerStatus.Playing;
            m_preloadHeroId.Clear();
            ProtoHandler.DealProto("toc_fight_prepare_video", new toc_fight_prepare_video() { video_type = (int)(m_recordType) });
            _DealProto(m_batteRecordData.prevProto.buf, m_batteRecordData.prevProto.bufLen);
            // Needs at least one custom param in the record, because the first one is the reason.
            ProtoHandler.DealProto("toc_fight_play_of_the_game_info", new toc_fight_play_of_the_game_info() { actor_id = m_batteRecordData.actorId, reason = m_batteRecordData.lstCustomParams[0] });

            m_heroMinCount = global::졶.WorldManager.singleton.GetHeroList().Count - global::졶.WorldManager.singleton.GetHeroList().FindAll(h => h.isAI).Count;
            m_startTime = UnityEngine.Time.realtimeSinceStartup;
            // CheckLoad isn't called here, so the start delay is added only when a model-load
            // event reaches the hero count.
            m_isStart = false;
        }
    }
}
