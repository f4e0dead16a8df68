/*
 * Keeps the single manager that records battles to files and plays them back. StartRecord picks a
 * writer by record type, and EndRecord makes the writer save its file and then rescans the folder.
 * Files are cached per type, newest first, and trimmed to the configured count. StartPlay picks a
 * player by type and marks the state Playing. The player calls EndPlay when it finishes, and the
 * hall-scene-loaded event then drops the player. One state field drives isRecording and isPlaying,
 * so the two can never both be true.
 */
using System;
using System.Collections.Generic;
using 战报播放;

/// <summary>
/// 战斗录像管理类
/// </summary>
public class BattleRecordManager
{
    /// <summary>
    /// Every record file is read and written under this folder; writers reach it through the
    /// singleton.
    /// </summary>
    public readonly string FILE_RECORD_DIRECTORY = UnityEngine.Application.persistentDataPath + "/BattleRecord/";

    /// <summary>
    /// The last constructed instance; the writers and players reach the manager through it.
    /// </summary>
    public static BattleRecordManager singleton;

    /// <summary>
    /// key=录制类型 value=录制文件列表
    /// </summary>
    private Dictionary<BattleRecordEnum, List<BattleRecordInfo>> m_dicRecordFiles;

    /// <summary>
    /// 录像类型
    /// </summary>
    private BattleRecordEnum m_recordType;

    /// <summary>
    /// 录像状态
    /// </summary>
    private BattleRecordState m_battleRecordState;

    /// <summary>
    /// 录制
    /// </summary>
    private BattleRecordWriter m_recordWriter;

    public BattleRecordWriter recordWriter { get { return m_recordWriter; } }

    /// <summary>
    /// 播放
    /// </summary>
    private BattleRecordPlayer m_recordPlayer;

    public BattleRecordPlayer recordPlayer { get { return m_recordPlayer; } }

    /// <summary>
    /// 战报 配置
    /// </summary>
    private ConfigBattleRecordLine m_battleRecordCfg;

    public ConfigBattleRecordLine battleRecordCfg { get { return m_battleRecordCfg; } }

    /// <summary>
    /// 按时间的排序
    /// </summary>
    static Comparison<BattleRecordInfo> _SortConfigComparison;

    /// <summary>
    /// 构造，单例化
    /// </summary>
    public BattleRecordManager()
    {
        // A second construction unregisters the old instance's hall-scene listener, so only the
        // newest instance reacts to that event.
        if(singleton != null)
        {
            //单例后，再次主动调用 new BattleRecordManager();则释放之前与事件
            singleton.Release();
            Logger.Error("BattleRecordManager is a singleton");
        }
        singleton = this;

        Init();
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        // Recreated on each Init, so the cache is empty and each type is rescanned on first use.
        m_dicRecordFiles = new Dictionary<BattleRecordEnum, List<BattleRecordInfo>>();
        m_battleRecordCfg = ConfigManager.GetConfig<ConfigBattleRecord>().GetConfigData();
        // With no config row, the fallback version is used and every file whose version field
        // differs is deleted as outdated at the next scan.
        if(m_battleRecordCfg == null)
        {
            Logger.Error("BattleRecordManager Init Error! ConfigBattleRecord is Null");

            m_battleRecordCfg = new ConfigBattleRecordLine();
            m_battleRecordCfg.ProtoVersion = "undef";
            m_battleRecordCfg.MaxRecordCount = 5;

        }
        EventHandle(true);
    }

    public void Release()
    {
        EventHandle(false);
    }

    private void EventHandle(bool isRegister)
    {
        GameDispatcher.AddOrRemoveEventListener("game_hall_scene_loaded", this.OnHallSceneLoaded, isRegister);
    }

    /// <summary>
    /// 更新
    /// </summary>
    public void Update()
    {
        // Playback advances only through this per-frame forward, and only while the state is
        // Playing.
        if(this.isPlaying)
        {
            recordPlayer.Update();
        }
    }

    /// <summary>
    /// 开始 录制
    /// </summary>
    /// <param name="recordType"> 录制类型 </param>
    public void StartRecord(BattleRecordEnum recordType)
    {
        m_recordType = recordType;

        m_battleRecordState = BattleRecordState.Recording;

        // The factory returns a writer only for NormalMatch and HighLights.
        m_recordWriter = BattleRecordWriter.GetRecordWriter(m_recordType);
        m_recordWriter.StartRecord(recordType);
    }

    /// <summary>
    /// 结束 录制
    /// </summary>
    public void EndRecord()
    {
        // The writer saves first so that the rescan below finds the new file and trims older ones
        // past the limit.
        m_recordWriter.EndRecord();

        //刷新录像信息
        RefreshRecordInfo(m_recordType);

        // The state is still Recording here, so StopRecord also clears the writer's data before
        // dropping it.
        StopRecord();
    }

    /// <summary>
    /// 直接停止录制
    /// </summary>
    public void StopRecord()
    {
        // Clears the writer's buffered data only while recording; the type, state and writer
        // reference are reset in every case.
        if(isRecording)
        {
            m_recordWriter.ClearRecord();
        }
        m_recordType = BattleRecordEnum.None;
        m_battleRecordState = BattleRecordState.None;
        m_recordWriter = null;
    }

    /// <summary>
    /// 开始 播放录制 (万一点进了一场很久的录像)
    /// </summary>
    /// <param name="recordType"> 录制类型 </param>
    /// <param name="recordInfoIndex"> 录像文件的下标 </param>
    public void StartPlay(BattleRecordEnum recordType, int recordInfoIndex)
    {
        // Scans the folder only when the type isn't cached yet; if the scan fails, nothing
        // happens.
        if(!m_dicRecordFiles.ContainsKey(recordType) && !RefreshRecordInfo(recordType))
            return;

        List<BattleRecordInfo> recordFiles = null;
        // An index at or past the cached count is ignored without any error.
        if(m_dicRecordFiles.TryGetValue(recordType, out recordFiles) && recordFiles != null && recordFiles.Count > recordInfoIndex)
        {
            StartPlay(recordFiles[recordInfoIndex]);
        }
    }

    public void StartPlay(BattleRecordInfo record)
    {
        if(record == null) return;
        //创建 播放器
        m_recordPlayer = BattleRecordPlayer.GetRecordPlayer(record.recordType);
        if(m_recordPlayer == null)
        {
            return;
        }
        m_recordType = record.recordType;
        // The state is set before Start, because a failed Start calls End, and End calls EndPlay
        // to reset it back to None.
        m_battleRecordState = BattleRecordState.Playing;
        m_recordPlayer.Start(FILE_RECORD_DIRECTORY + record.fileName, m_recordType);
    }

    /// <summary>
    /// 结束 回放
    /// </summary>
    public void EndPlay()
    {
        // Only the state is reset; the player object stays referenced until the hall scene loads.
        m_recordType = BattleRecordEnum.None;
        m_battleRecordState = BattleRecordState.None;
    }

    /// <summary>
    /// 录像播放器 播放结束
    /// </summary>
    private void OnHallSceneLoaded()
    {
        // Runs on every return to the hall; it does nothing unless a playback happened since the
        // last hall load.
        if(m_recordPlayer == null)
        {
            return;
        }
        if(m_recordPlayer.recordType == BattleRecordEnum.NormalMatch || m_recordPlayer.recordType == BattleRecordEnum.HighLights)
        {
            // A replay ends without leaving the scene, so the panel call is skipped for it.
            if(!m_recordPlayer.isReplay)
            {
                UIManager.PopPanel<PanelPlayBack>();
            }
        }

        // Dropping the player here means a later StartPlay always builds a new one.
        m_recordPlayer = null;
    }

    /// <summary>
    /// 刷新录像信息
    /// 录制完成，读取录像信息
    /// 进录像大厅，读取所有录像信息
    /// 使用了BattleRecordName，加入文件名 对局在Hall可以完成，高光只能在战斗场景读取英雄了
    /// </summary>
    /// <param name="recordType"></param>
    private bool RefreshRecordInfo(BattleRecordEnum recordType)
    {
        // A missing folder or an empty result returns false and leaves any cached list for the
        // type untouched.
        if(!FileUtils.IsExistDirectory(FILE_RECORD_DIRECTORY))
            return false;
        string[] recordFiles = GetRecordFiles(recordType);
        if(recordFiles == null || recordFiles.Length == 0)
        {
            Logger.Error("RreshRecordInfo GetRecordFiles Null");
            return false;
        }
        int fileCount = recordFiles.Length;
        //读取录像文件的 playbackName
        List<BattleRecordInfo> lstBattleRecord = new List<BattleRecordInfo>(fileCount);
        for(int i = 0; i < fileCount; i++)
        {
            // Removes the 4-character ".rec" extension before the name is split.
            string fileName = recordFiles[i].Substring(0, recordFiles[i].Length - 4);
            //1_5100681_201608311735_107029_0_1.0.0
            string[] infos = fileName.Split(new char[] { '_' });
            if(infos == null) continue;
            // A name must split into exactly 6 underscore-separated fields, and the last must
            // equal ProtoVersion; for example, T_42_1000_7_3_V.rec passes only when V matches, and
            // any other name is deleted from disk.
            if(infos.Length != 6 || infos[5] != m_battleRecordCfg.ProtoVersion)
            {
                //旧版本的数据，删除
                FileUtils.DeleteFile(FILE_RECORD_DIRECTORY + recordFiles[i]);
            }
            else if(infos[1] == HeroModel.LocalHeroRoleId.ToString())
            {
                // Files for other player ids are skipped without deletion; files for the local
                // hero that fail to deserialize are deleted.
                if(FileUtils.DeSerlializeObjFromFile(FILE_RECORD_DIRECTORY + recordFiles[i]) == null)
                {
                    Logger.Log("DeSerlializeObjFromFile:" + recordFiles[i] + "    Error, Delete it!");
                    FileUtils.DeleteFile(FILE_RECORD_DIRECTORY + recordFiles[i]);
                }
                else
                {
                    BattleRecordInfo battleRecord = new BattleRecordInfo();
                    battleRecord.recordType = recordType;
                    // Fields map in order to player id, time, hero config id and map id; a field
                    // that doesn't parse is left at 0.
                    long.TryParse(infos[1], out battleRecord.playerId);
                    int.TryParse(infos[2], out battleRecord.time);
                    int.TryParse(infos[3], out battleRecord.heroCfgId);
                    int.TryParse(infos[4], out battleRecord.mapId);
                    battleRecord.version = infos[5];
                    battleRecord.fileName = recordFiles[i];

                    lstBattleRecord.Add(battleRecord);
                }
            }
        }
        //按时间排序
        if(_SortConfigComparison == null)
        {
            // The delegate is created on first use and reused for later sorts.
            _SortConfigComparison = _configSortComparison;
        }
        lstBattleRecord.Sort(_SortConfigComparison);

        fileCount = lstBattleRecord.Count;

        //移除 使多余的文件不显示出来
        if(fileCount > battleRecordCfg.MaxRecordCount)
        {
            // Walks back from the end so that RemoveAt doesn't shift indexes still to be visited;
            // for example, with 7 records and a limit of 5, indexes 6 and 5 lose both their file
            // and their entry.
            for(int i = fileCount - 1; i >= battleRecordCfg.MaxRecordCount; i--)
            {
                BattleRecordInfo battleRecord = lstBattleRecord[i];
                FileUtils.DeleteFile(FILE_RECORD_DIRECTORY + battleRecord.fileName);
                lstBattleRecord.RemoveAt(i);
            }
        }

        // Replaces the cached list for this type with the freshly scanned one.
        if(m_dicRecordFiles.ContainsKey(recordType))
        {
            m_dicRecordFiles[recordType] = lstBattleRecord;
        }
        else
        {
            m_dicRecordFiles.Add(recordType, lstBattleRecord);
        }
        return true;
    }

    /// <summary>
    /// 获取某种类型的录像文件
    /// file name style 1_660110816_2017070110_1001_0_1.0.0
    /// </summary>
    private string[] GetRecordFiles(BattleRecordEnum recordType)
    {
        // Matches the files whose names start with the enum's name and an underscore and end in
        // .rec.
        return FileUtils.GetFileNames(FILE_RECORD_DIRECTORY, recordType.ToString() + "_*.rec");
    }

    /// <summary>
    /// 获取某种类型的录像文件
    /// </summary>
    /// <param name="recordType">录像类型</param>
    /// <returns></returns>
    public BattleRecordInfo[] GetRecords(BattleRecordEnum recordType)
    {
        // Uses the cached list when present; otherwise scans first and returns an empty array when
        // the scan fails.
        if(!m_dicRecordFiles.ContainsKey(recordType) && !RefreshRecordInfo(recordType))
            return new BattleRecordInfo[0];

        // Returns a copy, so callers can't reorder or trim the cache.
        return m_dicRecordFiles[recordType].ToArray();
    }

    /// <summary>
    /// 获取是否正在录制中
    /// </summary>
    public bool isRecording { get { return m_battleRecordState == BattleRecordState.Recording; } }

    /// <summary>
    /// 获取是否正在播放中
    /// </summary>
    public bool isPlaying { get { return m_battleRecordState == BattleRecordState.Playing; } }

    /// <summary>
    /// 时间比较，新的在前
    /// </summary>
    /// <param name="configA"></param>
    /// <param name="configB"></param>
    /// <returns></returns>
    private static int _configSortComparison(BattleRecordInfo configA, BattleRecordInfo configB)
    {
        // Sorts by descending time; for example, times 100, 300 and 200 sort as 300, 200, 100.
        return configB.time - configA.time;
    }

}
