/*
 * Turns fight-achievement events into spoken announcements during a battle. Start loads the rule
 * table and either the PvE or the PvP achievement table, then subscribes to
 * "proxy_player_fight_achieve". Each event maps its items to table rows and plays them one by one
 * in sound-priority order, two seconds apart. m_soundTime is the shared queue horizon: each
 * announcement is scheduled at it and pushes it on, and Update runs it down to zero, so a later
 * event starts after the announcements still pending. The round and battle handlers only
 * re-dispatch game events or show a round tip.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


/// <summary>
/// 战场顶部提示显示
/// </summary>
public partial class BattleRoomTips : MonoBehaviour
{
    #region Defined
    private const float BAR_OFFSET_Y = -175f;
    #endregion

    private ConfigGameRule m_gameRuleCfg;

    private ConfigFightAchieve m_fightAchieveCfg;
    private ConfigPvEFightAchieve m_pveFightAchieveCfg;

    private Sprite[] m_districtIcons;

    // 战果+音效的时间延迟（避免连续战果时闪过）
    float m_soundTime = 0;

    bool isUseProgressShow = false;

    private ProgressBarProp m_progressBar;

    public static bool isGoldLike;


    void Start()
    {
        m_gameRuleCfg = ConfigManager.GetConfig<ConfigGameRule>();
        // PvE modes load the PvE achievement table; all other modes load the
        // PvP table. Only one of the two fields is ever set.
        if (global::졶.WorldManager.singleton.IsPveMode())
        {
            m_pveFightAchieveCfg = ConfigManager.GetConfig<ConfigPvEFightAchieve>();
        }
        else
        {
            m_fightAchieveCfg = ConfigManager.GetConfig<ConfigFightAchieve>();
        }

        InitConfig();
        InitMsg();
    }

    /// <summary>
    /// 战场下面进度条根据策划需求已经屏蔽，需要测试同学逐个查看有没有的依赖
    /// </summary>
    void InitConfig()
    {
    }

    /// <summary>
    /// 注册战果事件
    /// </summary>
    void InitMsg()
    {
        // Removed in OnDestroy with the same handler, so a destroyed view stops receiving
        // achievements.
        GameDispatcher.AddEventListener<string[], int[]>("proxy_player_fight_achieve", this.OnPlayerFightAchieve);
    }

    void OnDestroy()
    {
        GameDispatcher.RemoveEventListener<string[], int[]>("proxy_player_fight_achieve", this.OnPlayerFightAchieve);
    }

    /// <summary>
    /// 回合开始
    /// </summary>
    /// <param name="round">Round.</param>
    void OnRoundStart(int round)
    {
        // Only the "killall" rule shows a round-start tip.
        if (global::졶.WorldManager.singleton.IsGameRule("killall"))
        {
            global::졶.WorldManager.ShowTip(string.Format("Round {0} started", round), Color.cyan, 18);
        }
    }

    /// <summary>
    /// 开始战斗
    /// </summary>
    void OnStartBattle()
    {
        GameDispatcher.Dispatch("game_battle_round_start");
    }

    /// <summary>
    /// 回合结束
    /// </summary>
    /// <param name="round">Round.</param>
    void OnRoundOver(int round)
    {
        GameDispatcher.Dispatch("game_battle_round_over");
    }

    /// <summary>
    /// 战场结束
    /// </summary>
    /// <param name="pid">Pid.</param>
    void OnBattleOver(int pid)
    {
        GameDispatcher.Dispatch("game_battle_over");
    }


    private void OnPlayerFightAchieve(string[] achieveItems, int[] achieveValues)
    {
        // Spectators hear no announcements, and neither does the "attack_rank" rule.
        if (global::졶.WorldManager.singleton.IsWatch())
        {
            return;
        }
      
        if (global::졶.WorldManager.singleton.GetGameRuleLine().Type.Equals("attack_rank"))
        {
            return;
        }

        /** 该成就导致的结果 */
        List<ConfigFightAchieveLine> outcome = new List<ConfigFightAchieveLine>();

        HeroBase player = HeroMain.singleton;

        if (player == null)
        {
            // 玩家离开当前战场
            return;
        }

        // achieveValues is read at the same index, so it must be at least as long as achieveItems
        // for every item other than "TuanMie".
        for (int i = 0; i < achieveItems.Length; i++)
        {
            string durationKey = achieveItems[i];

            ConfigFightAchieveLine cfg;
            // "TuanMie" is looked up by its own key; every other item by its key with the count
            // appended, e.g. item "X" with value 3 looks up "X3".
            if (durationKey == "TuanMie")
            {
                cfg = GetAchieve(durationKey);
            }
            else
            {
                cfg = GetAchieve(durationKey, achieveValues[i]);
            }

            // One item without a row abandons the whole event, and nothing from it is played.
            if (cfg == null)
            {
                return;
            }

            outcome.Add(cfg);
        }

        bool isTop = false;

        // Each pass takes the row with the highest SoundPriority and removes it, so announcements
        // play from highest to lowest priority. A row with no positive priority or no Sound stops
        // the loop and leaves the rest unplayed.
        while (outcome.Count != 0)
        {
            ConfigFightAchieveLine cfgAchieveLine = GetOutcome(outcome, isTop);

            if (cfgAchieveLine == null || string.IsNullOrEmpty(cfgAchieveLine.Sound))
            {
                break;
            }

            //非顶层提示时，逐次延迟
            TimerManager.SetTimeOut(m_soundTime, () =>
            {
                // Each closure captures the row of its own pass, since cfgAchieveLine is declared
                // inside the loop.
                SoundManager.Instance.PlaySpeechSound(cfgAchieveLine.Sound, 1f, false);
            }, false);
            TimerManager.SetTimeOut(m_soundTime, () =>
            {
                SoundManager.Instance.PlaySpeechSound("killIcon", 1f, false);
            }, false);
            // Spacing example: with m_soundTime at 0 and rows of priority 5, 3 and 1, they play at
            // 0 s, 2 s and 4 s and m_soundTime ends at 6; an event one second later starts at 5 s.
            m_soundTime += 2f;

            //计算完成移除结果
            outcome.Remove(cfgAchieveLine);
        }


    }

    /// <summary>
    /// The announcement row of an achievement, from the table Start loaded; null when it has none.
    /// </summary>
    ConfigFightAchieveLine GetAchieve(string type)
    {
        return m_pveFightAchieveCfg != null ? m_pveFightAchieveCfg.GetLine(type) : m_fightAchieveCfg.GetLine(type);
    }

    /// <summary>
    /// A counted achievement (a kill streak, say) has a row per count, keyed by its type followed
    /// by the count.
    /// </summary>
    ConfigFightAchieveLine GetAchieve(string type, int value)
    {
        return GetAchieve(type + value);
    }

    /// <summary>
    /// 根据优先值得到最优的战果
    /// </summary>
    /// <returns>The outcome.</returns>
    /// <param name="outcome">Outcome.</param>
    /// <param name="isTop">If set to <c>true</c> is top.</param>
    ConfigFightAchieveLine GetOutcome(List<ConfigFightAchieveLine> outcome, bool isTop)
    {
        // Starting at 0 with a strict comparison means rows with a priority of 0 or less are never
        // chosen, and on a tie the earliest row in the list wins; null comes back when nothing
        // qualifies.
        var maxPriority = 0;
        ConfigFightAchieveLine cfgOutome = null;

        for (int i = 0; i < outcome.Count; i++)
        {
            var item = outcome[i];

            if (item == null)
            {
                continue;
            }

            int priority = isTop ? item.EffectPriority : item.SoundPriority;


            if (priority > maxPriority)
            {
                maxPriority = isTop ? item.EffectPriority : item.SoundPriority;
                cfgOutome = item;
            }
        }

        return cfgOutome;
    }




    void Update()
    {
        // Counts the queue horizon down by frame time and clamps it at zero, so the spacing starts
        // from now once the queue has drained.
        if (m_soundTime > 0)
        {
            m_soundTime -= UnityEngine.Time.deltaTime;

            if (m_soundTime < 0)
            {
                m_soundTime = 0;
            }
        }
    }
}
