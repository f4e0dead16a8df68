/*
 * Keeps one lazily created manager holding the anti-addiction state, today's play time in seconds
 * and the current reward level, and it schedules play-time notices from them.
 * Toc_player_game_time_today copies state and time from a server message and calls AddTimer.
 * AddTimer cancels every pending timer and stops if the state is Pass; otherwise it sets timeouts
 * for the 1 h, 2 h, 2 h 55 min, 3 h and 5 h marks, counted from the stored time. The 3 h step
 * starts a reminder that repeats every 30 minutes, and the 5 h step cancels it and drops the
 * reward to Zero.
 */
using UnityEngine;

public class AntiAddictionManager
{
    //倒计时的key
    public int[] m_keyArr = new int[5];
    //单例
    private static AntiAddictionManager _instance;
    public static AntiAddictionManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new AntiAddictionManager();
            }
            return _instance;
        }
    }

    /// <summary>
    /// 是否第一次进入
    /// </summary>
    public bool isFirstLoading = true;

    /// <summary>
    /// 防沉迷状态
    /// </summary>
    public AntiAddictionState state = AntiAddictionState.Pass;

    /// <summary>
    /// 游戏时间
    /// </summary>
    public float gameTime = 0;



    /// <summary>
    /// 奖励状态
    /// </summary>
    public RewardState rewardState;

	/// <summary>
	/// Key of the 30-minute Tip.008 reminder; each firing replaces it with the key of the next one,
	/// and TimerRewardZero sets it back to 0.
	/// </summary>
	private int _key008 = 0;

    private int _keyPop = 0;


    /// <summary>
    /// Does nothing on mobile; otherwise the server's integer is cast straight to
    /// AntiAddictionState, and game_time replaces the local count before the schedule is rebuilt.
    /// </summary>
    private static void Toc_player_game_time_today(toc_player_game_time_today tocData)
    {
        if (Driver.isMobilePlatform)
            return;
        AntiAddictionManager.Instance.state = (AntiAddictionState)tocData.anti_addiction;

        AntiAddictionManager.Instance.gameTime = tocData.game_time;

        AddTimer();
    }

    /// <summary>
    /// Cached callback for the tip panel's first button, set to QuickReturn the first time a half
    /// or zero tip needs it.
    /// </summary>
    static System.Action onQuitBtn;
	private static void TimerRewardFull()
    {
        AntiAddictionManager.Instance.gameTime = 0;
        AddTimer();
    }

    /// <summary>
    /// Reward is reset to Full on every call, even when the state is Pass.
    /// </summary>
    public static void AddTimer()
    {
        AntiAddictionManager _this = AntiAddictionManager.Instance;
        _this.rewardState = RewardState.Full;
        //去除计时器
        for (int i = 0; i < _this.m_keyArr.Length; i++)
        {
            if (_this.m_keyArr[i] > 0)
                TimerManager.RemoveTimeOut(_this.m_keyArr[i]);
            // Slots: 0 the 1 h notice, 1 the 2 h notice, 2 the 2 h 55 min notice, 3 the 3 h half
            // step, 4 the 5 h zero step; cleared slots hold -1 and only positive keys are removed.
            _this.m_keyArr[i] = -1;
        }
        // Once the repeating reminder is also removed, a Pass state returns below with nothing
        // pending.
        if (_this._key008 != 0)
            TimerManager.RemoveTimeOut(_this._key008);

        //通过不计时

        if (_this.state == AntiAddictionState.Pass)
            return;

        //添加计时器
        if (_this.gameTime < 3600)
        {
            // Example: gameTime 7000 skips this notice and fires the 2 h one in 200 s, the 2 h 55
            // min one in 3500 s, the 3 h step in 3800 s and the 5 h step in 11000 s.
            _this.m_keyArr[0] = TimerManager.SetTimeOut(3600 - _this.gameTime, TimeRewardFullMsgNoPlayTime);
        }
        if (_this.gameTime < 2 * 3600)
        {
            _this.m_keyArr[1] = TimerManager.SetTimeOut(3600 * 2 - _this.gameTime, TimerPopRewardFullMsg);
        }
        if (_this.gameTime < 2 * 3600 + 55 * 60)
        {
            _this.m_keyArr[2] = TimerManager.SetTimeOut(3600 * 2 + 55 * 60 - _this.gameTime, TimerPopRewardHalfMsg);

        }
        if (_this.gameTime < 3 * 3600)
        {
            _this.m_keyArr[3] = TimerManager.SetTimeOut(3600 * 3 - _this.gameTime, TimerRewardHalf);
        }
        else if (_this.gameTime < 5 * 3600)
        {
            // Between 3 h and 5 h the half step is already past, so the 30-minute reminder is
            // shown and restarted at once and the reward becomes Half.
            TimerReward008();
        }
        if (_this.gameTime < 5 * 3600)
        {

            _this.m_keyArr[4] = TimerManager.SetTimeOut(3600 * 5 - _this.gameTime, TimerRewardZero);
        }
        else
        {
            // At 5 h or more the zero step runs immediately instead of being scheduled.
            TimerRewardZero();
        }
    }


    private static void TimerReward008()
    {
        // Inside battle a short label popup is used; elsewhere a tip panel is used, the same split
        // as every other notice here.
        if (UIManager.IsOpen<PanelSBattle>())
            UIManager.PopPanel<PanelLabelTips>(new object[] { LanguageManager.GetWord("Tip.008") },
                true, null, false, LayerType.POP, true, 0.5f);
        else
            UIManager.ShowTipPanel(LanguageManager.GetWord("Tip.008"));

        // Rescheduling from inside the callback makes the reminder repeat every 1800 s until its
        // key is removed.
        Instance._key008 = TimerManager.SetTimeOut(30 * 60, TimerReward008);
        Instance.rewardState = RewardState.Half;
    }

    private static void TimerRewardZero()
    {
        //popt
        if (UIManager.IsOpen<PanelSBattle>())
            UIManager.PopPanel<PanelLabelTips>(new object[] { LanguageManager.GetWord("Tip.Have10HoursFewerRewards") }, 
                true, null, false, LayerType.POP, true, 0.5f);
        else
        {
			string word = LanguageManager.GetWord("Tip.Have10HoursFewerRewards");
            if (onQuitBtn == null)
                onQuitBtn = QuickReturn;
            // Outside battle the tip gets two buttons, and the first one runs QuickReturn to log
            // out.
            UIManager.ShowTipPanel(
            word,
            onQuitBtn, null, true, true, "Log out", "Back");
        }

        // Stops the reminder started at the 3 h mark so it cannot fire after the zero tip.
        if (Instance._key008 != 0)
            TimerManager.RemoveTimeOut(Instance._key008);
        Instance._key008 = 0;

        //zero
        Instance.rewardState = RewardState.Zero;

		//不能参加
		ProtoHandler.SendProto(new tos_player_set_anti_addiction_rate());
    }

    private static void TimerRewardHalf()
    {

        if (UIManager.IsOpen<PanelSBattle>())
            UIManager.PopPanel<PanelLabelTips>(new object[] { LanguageManager.GetWord("Tip.Have5HoursFewerRewards") },
                true, null, false, LayerType.POP, true, 0.5f);
        else
        {
            string word = LanguageManager.GetWord("Tip.Have5HoursFewerRewards");
            if (onQuitBtn == null)
                onQuitBtn = QuickReturn;
            UIManager.ShowTipPanel(
            word,
            onQuitBtn, null, true, true, "Log out", "Back");
        }

        // The first reminder fires 30 minutes after the 3 h mark and then every 30 minutes.
        Instance._key008 = TimerManager.SetTimeOut(30 * 60, TimerReward008);

        //half
        Instance.rewardState = RewardState.Half;

		
		ProtoHandler.SendProto(new tos_player_set_anti_addiction_rate());
	}

    /// <summary>
    /// Notice at the 2 h 55 min mark, five minutes before the half step.
    /// </summary>
    private static void TimerPopRewardHalfMsg()
    {
      
        if (UIManager.IsOpen<PanelSBattle>())
            UIManager.PopPanel<PanelLabelTips>(new object[] { LanguageManager.GetWord("Tip.HaveBeenplay1Hours") },
                true, null, false, LayerType.POP, true, 0.5f);
        else
            UIManager.ShowTipPanel(LanguageManager.GetWord("Tip.HaveBeenplay1Hours"));
    }


    private static void TimerPopRewardFullMsg()
    {
       
        if (UIManager.IsOpen<PanelSBattle>())
            UIManager.PopPanel<PanelLabelTips>(new object[] { LanguageManager.GetWord("Tip.HaveBeenplay2Hours") },
                true, null, false, LayerType.POP, true, 0.5f);
        else
            UIManager.ShowTipPanel(LanguageManager.GetWord("Tip.HaveBeenplay2Hours"));
    }

    private static void TimeRewardFullMsgNoPlayTime()
    {
       
        if (UIManager.IsOpen<PanelSBattle>())
            UIManager.PopPanel<PanelLabelTips>(new object[] { LanguageManager.GetWord("Tip.Have5HoursFewerRewards2Hours") },
                true, null, false, LayerType.POP, true, 0.5f);
        else
            UIManager.ShowTipPanel(LanguageManager.GetWord("Tip.Have5HoursFewerRewards2Hours"));
    }

    private static void QuickReturn()
    {
        LoginManager.Logout();
    }
}
