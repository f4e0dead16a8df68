/*
 * Base player for a saved record. Start loads the file, registers the scene and model-load
 * listeners, and sends a fight-enter message built from the stored battle info, moving the status
 * from Start to Enter. The battle-scene-loaded event moves the status to Playing, and subclasses
 * then time the replay of protos through _DealProto in Update. End leaves the scene unless it is
 * already ended or replaying, resets the manager's state through EndPlay, and unregisters the
 * listeners. GetRecordPlayer chooses the subclass by record type.
 */
using System.Collections.Generic;
using UnityEngine;

namespace 战报播放
{
    /// <summary>
    /// 录像播放器
    /// </summary>
    public class BattleRecordPlayer
    {
        protected float m_startTime;
        protected int m_index;
        protected int m_protoCount;
        protected BattleRecordEnum m_recordType;
        protected bool m_isStart;
        protected BattleRecordData m_batteRecordData;
        protected bool m_isReplay;
        /// <summary>
        /// A reused buffer that subclasses copy each stored proto into before it is decoded.
        /// </summary>
        protected byte[] m_protoBuffer = new byte[65536];
        /// <summary>
        /// Begins as End, so an End call before a successful Start doesn't leave the scene.
        /// </summary>
        protected PlayerStatus m_status = PlayerStatus.End;

        protected void EventHandle(bool isRegister)
        {
            GameDispatcher.AddOrRemoveEventListener("game_battle_scene_loaded", OnBattleSceneLoaded, isRegister);

            GameDispatcher.AddOrRemoveEventListener<HeroModelUnit>("hero_model_unit_loaded", OnHeroModelUnitLoaded, isRegister);

            GameDispatcher.AddOrRemoveEventListener<WeaponModelUnit>("weapon_model_unit_loaded", OnWeaponModelUnitLoaded, isRegister);
        }

        public virtual void Update() { }

        public virtual void Start(string recordFile, BattleRecordEnum type)
        {
            m_recordType = type;
            if(!PrepareBatteRecord(recordFile))
            {
                // The status is still End here for a new player, so End skips LeaveScene but still
                // resets the manager's state.
                End();
                return;
            }
            m_isStart = false;
            m_status = PlayerStatus.Start;
            EventHandle(true);

            // 以防 toc_fight_enter 协议，没有执行，就Enter。导致崩溃
            ProtoHandler.DealProto("toc_fight_enter", m_batteRecordData.battleInfo.ToFightEnter());

            m_status = PlayerStatus.Enter;
        }

        protected virtual void OnBattleSceneLoaded()
        {
            m_status = PlayerStatus.Playing;
        }

        protected virtual void OnHeroModelUnitLoaded(HeroModelUnit unit) { }

        protected virtual void OnWeaponModelUnitLoaded(WeaponModelUnit unit) { }

        public virtual void Replay()
        {
            m_isReplay = true;
            End();
        }

        public virtual void End()
        {
            if(m_status != PlayerStatus.End && !m_isReplay)
            {
                // A replay keeps the current scene; the manager also reads isReplay when the hall
                // loads.
                global::졶.WorldManager.LeaveScene();
            }
            m_isStart = false;
            m_index = -1;
            BattleRecordManager.singleton.EndPlay();
            EventHandle(false);
            m_status = PlayerStatus.End;
        }

        /// <summary>
        /// 序列化录制文件
        /// </summary>
        /// <param name="recordFile"></param>
        protected bool PrepareBatteRecord(string recordFile)
        {
            //反序列化录像数据
            object obj = FileUtils.DeSerlializeObjFromFile(recordFile);
            // Each of the three failure checks logs and returns false, and Start then ends
            // playback.
            if(obj == null)
            {
                Logger.Error("DeSerlializeObjFromFile recordFile null! recordFile:" + recordFile);
                return false;
            }
            m_batteRecordData = obj as BattleRecordData;
            if(m_batteRecordData == null)
            {
                Logger.Error("DeSerlializeObjFromFile recordFile null! recordFile:" + recordFile);
                return false;
            }

            List<BattleRecordProtoInfo> lstProto = m_batteRecordData.lstProto;
            if(lstProto == null)
            {
                Logger.Error("m_batteRecordData.lstProto null");
                return false;
            }
            // Cached so that the subclasses' Update loop can detect the end of the list.
            m_protoCount = lstProto.Count;

            return true;
        }

        protected void _DealProto(byte[] protoBuf, int protoBufLen)
        {
            string msgName;
            object msg;
            ProtoHandler.GetProto(protoBuf, protoBufLen, out msgName, out msg);
            if(msgName != null)
            {
                // Recorded pings and fight-enter messages are skipped; Start has already sent its
                // own fight-enter.
                if(msgName == "toc_login_ping" || msgName == "toc_fight_enter")
                {
                }
                else
                {
                    ProtoHandler.DealProto(msgName, msg);
                }
            }
        }

        /// <summary>
        /// 播放状态
        /// </summary>
        public PlayerStatus status { get { return m_status; } }
        public bool isReplay { get { return m_isReplay; } }

        /// <summary>
        /// The recorded span from the first to the last proto; for example, times 2.0 and 32.5 give
        /// 30.5. It needs a non-empty list.
        /// </summary>
        public float totalTime { get { return (m_batteRecordData.lstProto[m_batteRecordData.lstProto.Count - 1].time - m_batteRecordData.lstProto[0].time); } }

        public BattleRecordEnum recordType { get { return m_recordType; } }

        public static BattleRecordPlayer GetRecordPlayer(BattleRecordEnum recordType)
        {
            if (recordType == BattleRecordEnum.NormalMatch)
            {
                // Returns null for any other type.
                return new PlayOfTheGamePlayer();
            }
            if (recordType == BattleRecordEnum.HighLights)
            {
                return new HighLightsPlayer();
            }
            return null;
        }
    }
}
