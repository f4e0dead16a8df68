/*
 * Timed playback for highlight records. After the battle scene loads, it sends prepare-video,
 * replays the stored prevProto and sends show-time for the featured actor. It then waits until
 * every non-AI hero has its model and weapon loaded. Load events add hero ids to m_preloadHeroId.
 * Once enough are ready, or after 40 seconds, the start is delayed and the video starts. Update
 * then replays each proto whose recorded time has come, and ends after the last one.
 */
using System;
using System.Collections.Generic;

namespace 战报播放
{
    /// <summary>
    /// 回放
    /// </summary>
    public class HighLightsPlayer : BattleRecordPlayer
    {
        protected BattleRecordProtoInfo m_proto;
        protected int m_heroMinCount;
        protected HashSet<int> m_preloadHeroId = new HashSet<int>();

        public override void Update()
        {
            if(m_status != PlayerStatus.Playing) return;

            if(!m_isStart)
            {
                // Starts only once the delay set by StopCheckLoad has passed, that is, when
                // m_startTime is no longer in the future.
                if(m_preloadHeroId.Count >= m_heroMinCount && UnityEngine.Time.realtimeSinceStartup - m_startTime >= 0.0f)
                {
                    StartVideo();
                    return;
                }
                // A fallback so that a hero that never finishes loading can't block playback
                // forever.
                if(UnityEngine.Time.realtimeSinceStartup - m_startTime >= 40)
                {
                    StopCheckLoad();
                    StartVideo();
                }

                return;
            }
            //这里会有 当前战报时间 过大 导致下一条战报没有播放的现象 会有 掉帧会有问题，让帧率稳定再跑
            while(UnityEngine.Time.realtimeSinceStartup - m_startTime >= m_proto.time)
            {
                for(int i = 0; i < m_proto.bufLen; i++)
                {
                    m_protoBuffer[i] = m_proto.buf[i];
                }
                _DealProto(m_protoBuffer, m_proto.bufLen);
                if(++m_index >= m_protoCount)
                {
                    // End sets the status to End, so later Update calls return at once.
                    End();
                    break;
                }
                m_proto = m_batteRecordData.lstProto[m_index];
            }
        }

        protected override void OnBattleSceneLoaded()
        {
            base.OnBattleSceneLoaded();
            m_preloadHeroId.Clear();
            ProtoHandler.DealProto("toc_fight_prepare_video", new toc_fight_prepare_video() { video_type = (int)(m_recordType) });
            _DealProto(m_batteRecordData.prevProto.buf, m_batteRecordData.prevProto.bufLen);
            ProtoHandler.DealProto("toc_fight_show_time", new toc_fight_show_time() { actor_id = m_batteRecordData.actorId, hero_id = m_batteRecordData.heroCfgId });
            // Only non-AI heroes must load; with none, the CheckLoad below releases the wait at
            // once.
            m_heroMinCount = global::졶.WorldManager.singleton.GetHeroList().Count - global::졶.WorldManager.singleton.GetHeroList().FindAll(h => h.isAI).Count;
            m_startTime = UnityEngine.Time.realtimeSinceStartup;
            m_isStart = false;
            CheckLoad();
        }

        protected override void OnHeroModelUnitLoaded(HeroModelUnit unit)
        {
            SWeaponBase sweapon = unit.hero.weaponMgr.curWeapon != null ? unit.hero.weaponMgr.curWeapon : unit.hero.weaponMgr.GetWeapon(WeaponType.NormalWeapon);
            // A hero counts as ready when its current weapon, or its normal weapon as a fallback,
            // is absent or already loaded; the set makes sure each hero is counted once.
            if(sweapon == null || sweapon.modelUnitMgr.modelLoaded)
            {
                if(!m_preloadHeroId.Contains(unit.hero.id))
                {
                    m_preloadHeroId.Add(unit.hero.id);
                    CheckLoad();
                }
            }
        }

        protected override void OnWeaponModelUnitLoaded(WeaponModelUnit unit)
        {
            SWeaponBase sweapon = unit.GetHeroModel().hero.weaponMgr.curWeapon != null ? unit.GetHeroModel().hero.weaponMgr.curWeapon : unit.GetHeroModel().hero.weaponMgr.GetWeapon(WeaponType.NormalWeapon);
            // && binds tighter than ||, so this passes when there is no weapon, or when the loaded
            // unit is that weapon and its model is loaded.
            if(sweapon == null || sweapon == unit.GetWeapon() && unit.GetWeapon().modelUnitMgr.modelLoaded)
            {
                if(unit.GetHeroModel().modelLoaded)
                {
                    if(!m_preloadHeroId.Contains(unit.GetHeroModel().hero.id))
                    {
                        m_preloadHeroId.Add(unit.GetHeroModel().hero.id);
                        CheckLoad();
                    }
                }
            }
        }

        protected void CheckLoad()
        {
            if(m_preloadHeroId.Count >= m_heroMinCount)
            {
                StopCheckLoad();
            }
        }

        protected void StopCheckLoad()
        {
            // Makes the video start at least 3 seconds after the scene load; for example, ready at
            // 1 s moves m_startTime 3 s later, while ready at 5 s resets it to now, so the video
            // starts on the next frame.
            if(UnityEngine.Time.realtimeSinceStartup - m_startTime > 3)
            {
                m_startTime = UnityEngine.Time.realtimeSinceStartup;
            }
            else
            {
                m_startTime += 3;
            }
            // Unregisters only the model-load listeners, so later loads can't retrigger this; the
            // scene listener stays until End.
            GameDispatcher.AddOrRemoveEventListener<HeroModelUnit>("hero_model_unit_loaded", OnHeroModelUnitLoaded, false);
            GameDispatcher.AddOrRemoveEventListener<WeaponModelUnit>("weapon_model_unit_loaded", OnWeaponModelUnitLoaded, false);
        }

        protected void StartVideo()
        {
            ProtoHandler.DealProto("toc_fight_start_video", new toc_fight_start_video());
            m_isStart = true;
            m_index = 0;
            m_proto = m_batteRecordData.lstProto[0];
            // Shifts the clock so that recorded proto times compare directly against real time in
            // Update.
            m_startTime = m_startTime - m_batteRecordData.protoStartTime;
        }

        protected void StopVideo()
        {
            ProtoHandler.DealProto("toc_fight_stop_video", new toc_fight_stop_video());
        }

        public override void End()
        {
            // Sends stop-video before the base End resets the state and leaves the scene.
            StopVideo();
            m_preloadHeroId.Clear();
            base.End();
        }


    }
}
