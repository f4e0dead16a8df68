/*
 * Runs a tutorial as a numbered sequence of config lines, with one live GuideStep object for each
 * active line. StartGuide or StartChapter sets the current id. DoNext advances that id and creates
 * the subclass matching the line's Type, and Complete removes a step and advances again when that
 * step is the newest one. All bookkeeping is static and shared by every step: the config, the
 * active list, the current id and the finished ids. Init must run first because StartChapter and
 * DoNext read the config without a null check. UpdateAll drives each active step every frame, and
 * StopGuide ends every step and unlocks the hero.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace GameLogic
{
    /// <summary>
    /// 指引
    /// </summary>
    abstract class GuideStep
    {
        static ConfigGuide m_config;

        /// <summary>
        /// Config row this step runs; Remove and StopGuide set it to null, which makes a later
        /// Complete call on the step return early.
        /// </summary>
        protected ConfigGuideLine m_line;

        /// <summary>
        /// Steps currently alive; several run at once when a line has negative Time or a timed step
        /// outlasts later ones. StopGuide sets it to null.
        /// </summary>
        static List<GuideStep> m_activeSteps;

        /// <summary>
        /// Id of the newest line DoNext has reached; DoNext increments it before reading the
        /// config, so callers store the id one below the line they want.
        /// </summary>
        static int m_curId = 0;

        /// <summary>
        /// Ids of completed lines since the last StartGuide; Complete appends each finished id
        /// here.
        /// </summary>
        protected static List<int> m_finishedIds;

        public ConfigGuideLine Line
        {
            get { return m_line; }
        }

        /// <summary>
        /// Called by Create after the step joins m_activeSteps and before ApplySetting, so
        /// subclasses can read Line here.
        /// </summary>
        protected abstract void OnStart();

        /// <summary>
        /// Called by Remove and StopGuide after the step leaves the active list, while m_line is
        /// still set, so subclasses can undo what OnStart registered.
        /// </summary>
        protected abstract void OnEnd();

        /// <summary>
        /// Called every frame by UpdateAll while the step is in the active list.
        /// </summary>
        protected abstract void Update();

        /// <summary>
        /// Loads the guide config and creates empty lists; it must run before StartChapter, DoNext
        /// or CloseExpired, which all read m_config.
        /// </summary>
        public static void Init()
        {
            m_config = ConfigManager.GetConfig<ConfigGuide>();
            m_activeSteps = new List<GuideStep>();
            m_finishedIds = new List<int>();
        }

        public static void StartGuide(int guideId)
        {
            // A registered hook that returns true takes over the start, and nothing here changes.
            if (HookManager.Call(HookType.Guide_Start, 0, guideId))
            {
                return;
            }
            // Tears down any previous run without logging, then rebuilds the lists below.
            StopGuide(false);
            m_curId = guideId - 1;
            if (m_activeSteps == null)
            {
                m_activeSteps = new List<GuideStep>();
            }
            else
            {
                m_activeSteps.Clear();
            }
            if (m_finishedIds == null)
            {
                m_finishedIds = new List<int>();
            }
            else
            {
                m_finishedIds.Clear();
            }
            DoNext();
        }

        public static void StartChapter(string chapterName)
        {
            // Finish ends the running guide without the finish log; the search below still runs
            // for any line whose ChapterNameStart is Finish.
            if (chapterName == "Finish")
            {
                StopGuide(false);
            }
            // Starts at the first config line, in array order, whose ChapterNameStart matches;
            // when no line matches, nothing starts.
            for (int i = 0; i < m_config.m_dataArr.Length; i++)
            {
                ConfigGuideLine line = m_config.m_dataArr[i];
                if (line.ChapterNameStart == chapterName)
                {
                    StartGuide(line.GuideId);
                    break;
                }
            }
        }

        public static void StopGuide(bool logFinish = true)
        {
            // Event 60 is logged only when requested; DoNext passes true when the config has no
            // line for the next id.
            if (logFinish)
            {
                PlayerSystem.LogEvent(60);
                Logger.Log("新手指引步骤id:{0}", 60);
            }
            if (m_activeSteps != null)
            {
                for (int i = 0; i < m_activeSteps.Count; i++)
                {
                    GuideStep step = m_activeSteps[i];
                    // Timed steps have a pending Complete timeout from Create, and it is dropped
                    // first so it cannot fire after teardown.
                    if (step.m_line != null && step.m_line.Time > 0f)
                    {
                        TimerManager.RemoveTimeOut(new Action(step.Complete));
                    }
                    step.OnEnd();
                    // Clearing the line makes any later Complete on this step return immediately.
                    step.m_line = null;
                }
            }
            m_activeSteps = null;
            m_finishedIds = null;
            ResetHero();
        }

        /// <summary>
        /// A guide counts as running while any step is active or the PanelGuideAsk panel is open;
        /// RedoCurrent relies on this so it does not restart a live step.
        /// </summary>
        public static bool IsRunning()
        {
            if (m_activeSteps != null && m_activeSteps.Count > 0)
            {
                return true;
            }
            if (UIManager.IsOpen<PanelGuideAsk>())
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Clears GuideManager.m_isEnterBattle and lifts all four hero locks; StopGuide calls this
        /// every time.
        /// </summary>
        public static void ResetHero()
        {
            GuideManager.m_isEnterBattle = false;
            if (HeroMain.singleton != null)
            {
                HeroMain.singleton.ForbidMove = false;
                HeroMain.singleton.ForbidJump = false;
                HeroMain.singleton.ForbidFire = false;
                HeroMain.singleton.ForbidLookAround = false;
            }
        }

        /// <summary>
        /// Pushes the line's HUD settings through dispatcher events and copies its lock flags onto
        /// the hero.
        /// </summary>
        private void ApplySetting()
        {
            if (m_line == null)
            {
                return;
            }
            GameDispatcher.Dispatch<bool>("ui_hide_move_icon", m_line.ForbidMove);
            GameDispatcher.Dispatch<bool>("ui_hide_switch_icon", m_line.ForbidSwitch);
            // Move and fire input are forced off so that input held from before the step does not
            // carry on under the new locks.
            GameDispatcher.Dispatch<bool>("input_move", false);
            GameDispatcher.Dispatch<bool>("input_fire_start", false);
            GameDispatcher.Dispatch<bool>("ui_show_occupy", m_line.ShowOccupy);
            GameDispatcher.Dispatch<bool>("ui_skill1_show", m_line.CanUseSkill1);
            GameDispatcher.Dispatch<bool>("ui_skill2_show", m_line.CanUseSkill2);
            GameDispatcher.Dispatch<bool>("ui_charge_show", m_line.CanUseUtimateSkill);
            if (HeroMain.singleton != null)
            {
                HeroMain.singleton.ForbidFire = m_line.ForbidFire;
                HeroMain.singleton.ForbidMove = m_line.ForbidMove;
                // Jump is locked by the same ForbidMove flag as movement.
                HeroMain.singleton.ForbidJump = m_line.ForbidMove;
                HeroMain.singleton.ForbidLookAround = m_line.ForbidLookAround;
            }
        }

        /// <summary>
        /// Finishes this step whether the step itself calls it or its Create timeout fires it; once
        /// m_line is cleared, a repeat call does nothing.
        /// </summary>
        public void Complete()
        {
            if (m_line == null)
            {
                return;
            }
            // The step may finish before its timeout does, so the timeout that Create registered
            // with this same method is dropped.
            if (m_line.Time > 0f)
            {
                TimerManager.RemoveTimeOut(new Action(this.Complete));
            }
            if (m_line.LogEventId != 0)
            {
                PlayerSystem.LogEvent(m_line.LogEventId);
                Logger.Log("新手指引步骤id:{0}", m_line.LogEventId);
            }
            // Saves chapter progress only while the guide is not yet recorded as finished.
            // ChapterComplete holds a from/to pair, so the saved name moves to entry 1 only if it
            // equals entry 0: a saved A with the pair [A, B] becomes B. The value is sent to the
            // server either way.
            if (m_line.ChapterComplete.Length > 0 && !GuideManager.IsGuideFinish())
            {
                if (GlobalConfig.clientValue.guideChapterName == m_line.ChapterComplete[0])
                {
                    GlobalConfig.clientValue.guideChapterName = m_line.ChapterComplete[1];
                }
                GlobalConfig.SaveClientValue("guideChapterName");
                Logger.Log("保存指引进度：{0}", GlobalConfig.clientValue.guideChapterName);
            }
            // Time and id are copied first because Remove sets m_line to null.
            float time = m_line.Time;
            int guideId = m_line.GuideId;
            Remove(guideId);
            m_finishedIds.Add(guideId);
            // A 졟.GuideDialog step with negative Time already ran DoNext when Create made it, so
            // finishing it only records the id.
            if (this is 졟.GuideDialog && time < 0f)
            {
                return;
            }
            // Only the newest step advances the guide. An older step still running alongside, such
            // as one created with negative Time, finishes without skipping ahead.
            if (guideId == m_curId)
            {
                DoNext();
            }
        }

        /// <summary>
        /// Each frame, hides every panel named in each step's ClosePanel before updating the step.
        /// The loop walks backwards and rechecks the list on each pass because Update may call
        /// Complete, which removes entries and adds new ones, or StopGuide, which sets the list to
        /// null.
        /// </summary>
        public static void UpdateAll()
        {
            if (m_activeSteps == null)
            {
                return;
            }
            for (int i = m_activeSteps.Count - 1; i >= 0; i--)
            {
                if (m_activeSteps != null && i < m_activeSteps.Count)
                {
                    for (int j = 0; j < m_activeSteps[i].Line.ClosePanel.Length; j++)
                    {
                        UIManager.HidePanel(m_activeSteps[i].Line.ClosePanel[j]);
                    }
                    m_activeSteps[i].Update();
                }
            }
        }

        public static void RedoCurrent()
        {
            if (IsRunning())
            {
                return;
            }
            m_curId--;
            DoNext();
        }

        static void DoNext()
        {
            m_curId++;
            // A hook that returns true handles this id itself, with m_curId already moved on.
            if (HookManager.Call(HookType.Guide_DoNext, 0, m_curId))
            {
                return;
            }
            ConfigGuideLine line = m_config.GetLine(m_curId);
            // No config line for the id means the sequence has run out, so the guide stops and
            // logs its finish event.
            if (line == null)
            {
                StopGuide(true);
                return;
            }
            // Expired earlier steps are closed before the level check, so they close even when
            // this line is held back.
            CloseExpired();
            // Below LimitLevel the line is not created and m_curId stays on it, so IsRunning can
            // turn false and RedoCurrent can retry the line later.
            if (PlayerSystem.roleData.level < line.LimitLevel)
            {
                return;
            }
            if (!string.IsNullOrEmpty(line.SoundFx))
            {
                SoundManager.Instance.PlaySpeechSound(line.SoundFx, 1f, true);
            }
            // Maps each GuideType to the step class that runs it; each case creates one step and
            // returns.
            switch (line.Type)
            {
                case GuideType.Panel:
                    Create<GuidePanel>(line);
                    return;
                case GuideType.PanelTrain:
                    Create<GuidePanelTrain>(line);
                    return;
                case GuideType.Image:
                    Create<졟.GuideImage>(line);
                    return;
                case GuideType.UIEffect:
                    Create<GuideEffectPanel>(line);
                    return;
                case GuideType.Tip:
                    Create<GameModules.GuideTip>(line);
                    return;
                case GuideType.TipPanel:
                    Create<GuideTipPanel>(line);
                    return;
                case GuideType.Arrow:
                    Create<졟.GuideArrow>(line);
                    return;
                case GuideType.CreateObject:
                    Create<졟.GuideAssets>(line);
                    return;
                case GuideType.AimTarget:
                    Create<GameModules.GuideAimTarget>(line);
                    return;
                case GuideType.AimTargetMulti:
                    Create<GameModules.GuideAimTargetMulti>(line);
                    return;
                case GuideType.Trigger:
                    Create<GuideHintTimerPanel>(line);
                    return;
                case GuideType.Kill:
                    Create<졟.GuideRevenge>(line);
                    return;
                case GuideType.EnterBattle:
                    Create<GameModules.GuideEnterBattle>(line);
                    return;
                case GuideType.ExitBattle:
                    Create<졟.GuideExitBattle>(line);
                    return;
                case GuideType.Wait:
                    Create<GuideScreenPanel>(line);
                    return;
                case GuideType.Audio:
                    Create<졟.GuideDialog>(line);
                    return;
                case GuideType.End:
                    Create<졟.GuideDestroyStep>(line);
                    return;
                case GuideType.GotoChapter:
                    Create<졟.GuideCondition>(line);
                    return;
                case GuideType.Click:
                    Create<졟.GuideObject>(line);
                    return;
                case GuideType.Check:
                    Create<졟.GuideCheckStep>(line);
                    return;
                case GuideType.Setting:
                    Create<졟.GuideSetPanel>(line);
                    return;
                case GuideType.DealServer:
                    Create<졟.GuideBattleStart>(line);
                    return;
                case GuideType.AddBuff:
                    Create<GameModules.GuideAddBuff>(line);
                    return;
                case GuideType.EnterTrain:
                    Create<졟.GuideHeroTrain>(line);
                    return;
                case GuideType.Heal:
                    Create<졟.GuideTrainBattleSettle>(line);
                    return;
                case GuideType.OpenPanel:
                    Create<GuideOpenPanel>(line);
                    return;
                case GuideType.PopPvp:
                    Create<졟.GuideMatchTeach>(line);
                    return;
                default:
                    // An unknown type creates nothing, so the guide sits on this id with no step
                    // of its own.
                    Logger.Warning("未识别的指引类型：" + line.Type, null);
                    return;
            }
        }

        /// <summary>
        /// Adds one step for a line and ignores a line whose GuideId is already active. Time
        /// decides how the step ends. Above zero, a timeout calls Complete after a.Time. Below
        /// zero, the step stays open and DoNext runs at once, so the next line starts alongside it.
        /// At zero, the step must call Complete itself.
        /// </summary>
        static void Create<T>(ConfigGuideLine a) where T : GuideStep, new()
        {
            for (int i = 0; i < m_activeSteps.Count; i++)
            {
                if (m_activeSteps[i].m_line.GuideId == a.GuideId)
                {
                    return;
                }
            }
            GuideStep step = new T();
            step.m_line = a;
            m_activeSteps.Add(step);
            // OnStart runs before ApplySetting, so the line's locks and HUD settings are applied
            // after the subclass has set itself up.
            step.OnStart();
            step.ApplySetting();
            if (a.Time > 0f)
            {
                TimerManager.SetTimeOut(a.Time, new Action(step.Complete), false);
                return;
            }
            if (a.Time < 0f)
            {
                DoNext();
            }
        }

        static void CloseExpired()
        {
            ConfigGuideLine line = m_config.GetLine(m_curId);
            for (int i = 1; i < m_curId; i++)
            {
                ConfigGuideLine line2 = m_config.GetLine(i);
                if (line2 != null && line2.EndId != 0)
                {
                    if (line.GuideId >= line2.GuideId + line2.EndId)
                    {
                        Remove(line2.GuideId);
                    }
                }
            }
        }

        /// <summary>
        /// Removes the first active step with this id, ends it and clears its line; an id with no
        /// active step changes nothing.
        /// </summary>
        static void Remove(int guideId)
        {
            for (int i = 0; i < m_activeSteps.Count; i++)
            {
                GuideStep step = m_activeSteps[i];
                if (step.m_line.GuideId == guideId)
                {
                    // The step leaves the list before OnEnd runs, so OnEnd sees the list without
                    // it.
                    m_activeSteps.RemoveAt(i);
                    step.OnEnd();
                    step.m_line = null;
                    return;
                }
            }
        }

        /// <summary>
        /// Looks up Target by its full GameObject path. A missing or inactive object falls back to
        /// the last path segment under the guide mask: a Target of Main/Panel/BtnOk then tries
        /// UGUIRootCanvas/loadingLayer/Guide_mask/BtnOk. Returns null when neither lookup finds an
        /// object; the fallback's active state is not checked.
        /// </summary>
        protected UnityEngine.Transform FindTarget()
        {
            UnityEngine.GameObject gameObject = UnityEngine.GameObject.Find(m_line.Target);
            Transform transform = (gameObject != null) ? gameObject.transform : null;
            if (transform != null && !transform.gameObject.activeInHierarchy)
            {
                transform = null;
            }
            if (transform == null)
            {
                string[] array = m_line.Target.Split(new char[]
                {
                    '/'
                });
                gameObject = UnityEngine.GameObject.Find("UGUIRootCanvas/loadingLayer/Guide_mask/" + array[array.Length - 1]);
                transform = ((gameObject != null) ? gameObject.transform : null);
            }
            return transform;
        }
    }
}

namespace GameModules
{
    #region 指引

    /// <summary>
    /// Step that completes when the player whose id is in Line.Target is killed.
    /// </summary>
    class GuideAddBuff : GameLogic.GuideStep
    {
        int m_targetId;

        protected override void OnStart()
        {
            // A Target that is not a number leaves m_targetId at 0.
            int.TryParse(Line.Target, out m_targetId);
            GameDispatcher.AddEventListener<int>("player_killed", new EventCallback<int>(this.OnPlayerKilled));
        }

        void OnPlayerKilled(int playerId)
        {
            if (m_targetId == playerId)
            {
                Complete();
            }
        }

        protected override void OnEnd()
        {
            // Detaches the kill handler that OnStart added.
            GameDispatcher.RemoveEventListener<int>("player_killed", new EventCallback<int>(this.OnPlayerKilled));
        }

        protected override void Update()
        {
        }
    }

    /// <summary>
    /// Step that completes once the aim ray hits an object whose root name equals Line.Target,
    /// checking at most once per CheckInterval.
    /// </summary>
    class GuideAimTarget : GameLogic.GuideStep
    {
        const float CheckInterval = 0.5f;

        bool m_running;

        float m_nextCheckTime;

        protected override void OnStart()
        {
            // The first check comes CheckInterval, half a second, after the step starts.
            m_nextCheckTime = UnityEngine.Time.time + CheckInterval;
            m_running = true;
        }

        protected override void OnEnd()
        {
            // Clearing the flag stops Update's checks once the step has ended.
            m_running = false;
        }

        protected override void Update()
        {
            if (!m_running || GameLogic.GameWorld.mainPlayer == null || m_line == null)
            {
                return;
            }
            if (Time.time < m_nextCheckTime)
            {
                return;
            }
            // The next check time moves on from the previous one rather than from now, so after a
            // stall the checks run on consecutive frames until they catch up.
            m_nextCheckTime += CheckInterval;
            if (CameraManager.singleton == null)
            {
                return;
            }
            if (CameraManager.singleton.camera == null)
            {
                return;
            }
            Ray curAimRay = AutoAim.CurAimRay;
            RaycastHit RaycastHit;
            // The ray reaches 1000 units against battle interactive layers. A hit on a build layer
            // ends this check, so the target counts only when no building is in front of it.
            if (Physics.Raycast(curAimRay, out RaycastHit, 1000f, LayerUtil.GetBattleInteractiveLayerMask()))
            {
                if (LayerUtil.IsBuildLayer(RaycastHit.collider.gameObject.layer))
                {
                    return;
                }
                // Compares the hit's root object name, so a collider on any child of the target
                // also counts.
                if (RaycastHit.collider.transform.root.name == m_line.Target)
                {
                    Complete();
                }
            }
        }
    }

    #endregion

}
