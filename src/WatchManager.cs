/*
 * Runs spectating. It holds the one HeroOther being watched, the view mode (third-person TV,
 * first-person FV or a free camera) and the scene camera mode in use. Dispatcher events drive it:
 * next and previous requests cycle targets, model-loaded and revive events re-attach the camera or
 * choose a target after a reconnect, and a leaving player hands over to the next one. When no
 * target is set, who to watch comes from m_followTargetId or, if that is 0, from m_followCamp;
 * SetFollowInfo sets both. Init must run before Update, and Release removes the listeners Init
 * added.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 观看战斗，上帝视角类型管理
/// </summary>
public class WatchManager
{
    public WatchManager()
    {
        // The most recently constructed instance becomes singleton.
        singleton = this;
    }

    public void Init()
    {
        AddEvent(true);
        m_watchInputCtrl = new WatchInputCtrl(this);
        // Clearing m_released lets Update run again after an earlier Release.
        m_released = false;
    }

    private void InitFreeSpectator()
    {
        // Created lazily, the first time SwitchFreeViewMode enters free view.
        m_freeSpectator = new FreeSpectator();
        m_freeSpectator.Init();
    }

    public void Release()
    {
        AddEvent(false);
        m_sceneCameraMode = null;
        m_watchHero = null;
        // The mode returns to TV, so a later Init starts in third-person view.
        m_ViewMode = EWatchViewMode.TV;
        if (null != m_freeSpectator)
        {
            m_freeSpectator.Relese();
            m_freeSpectator = null;
        }

        if (null != m_watchInputCtrl)
        {
            m_watchInputCtrl.Release();
            m_watchInputCtrl = null;
        }

        m_released = true;
    }

    //metas系统事件响应
    private void AddEvent(bool b)
    {
        // b adds every listener when true and removes the same set when false, which keeps Init
        // and Release symmetric.
        GameDispatcher.AddOrRemoveEventListener<SceneCameraModeBase>("scenecamera_controller_switch_mode", this.OnSceneCameraModeChanged, b);
        GameDispatcher.AddOrRemoveEventListener("player_switch_next_player", SwitchNext, b);
        GameDispatcher.AddOrRemoveEventListener("player_switch_pre_player", SwitchPre, b);
        GameDispatcher.AddOrRemoveEventListener("watch_switch_next_view", NextViewMode, b);
        GameDispatcher.AddOrRemoveEventListener("watch_switch_to_free_view", SwitchFreeViewMode, b);
        GameDispatcher.AddOrRemoveEventListener<int>("ow_player_leave", this.OnPlayerLeave, b);
        GameDispatcher.AddOrRemoveEventListener<GameRoleData>("ow_player_join", this.OnPlayerEnter,  b);
        GameDispatcher.AddOrRemoveEventListener<HeroModelUnit>("hero_model_unit_loaded", this.OnHeroLoaded, b);
        GameDispatcher.AddOrRemoveEventListener<HeroBase>("hero_revive", this.OnHeroRevive, b);
        GameDispatcher.AddOrRemoveEventListener<HeroBase, HeroBase>("player_killed", this.OnHeroDied, b);
    }

    public void Update()
    {
        // Nothing is updated after Release.
        if (m_released)
        {
            return;
        }

        if (null != m_watchInputCtrl)
        {
            m_watchInputCtrl.Update();
        }

        // The free camera is updated only in FREE mode, although it stays allocated after that
        // mode is left.
        if (m_ViewMode == EWatchViewMode.FREE && m_freeSpectator != null)
        {
            m_freeSpectator.Update();
        }
    }

    private void SwitchToFV(HeroOther wh)
    {
        if (null == wh) 
        {
            return;
        }

        // The previous camera mode's target is cleared before the new hero's model is attached.
        if (m_sceneCameraMode != null)
        {
            m_sceneCameraMode.SetTarget(null);
        }

        //角色在第一视角，FV
        if (wh.isFV == false)
        {
            wh.SwitchFV();
        }

        // While the hero is showing a skill in third person, the method stops here: the camera is
        // not attached and no crosshair event is sent.
        if (wh.isSkillTV == true)
        {
            return;
        }

        // The camera is attached only to a loaded, living model. Otherwise the hero is still
        // switched to first person, and OnHeroLoaded or OnHeroRevive attaches the camera later.
        if (null != wh.modelUnit && wh.modelUnit.modelLoaded && wh.heroData.alive == true)
        {
            //摄像机在跟随，FV
            if (!(m_sceneCameraMode is SceneCameraMode_HeroMainFV))
            {
                m_sceneCameraMode = CameraManager.singleton.cameraCtrl.SwitchMode<SceneCameraMode_HeroMainFV>();
            }

            wh.modelUnit.AttachSceneCamera();
        }

        // Crosshairs show only while the watched hero is alive.
        GameDispatcher.Dispatch<bool>("ui_show_crosshairs", wh.heroData.alive);
    }

    private void SwitchToTV(HeroOther newTarget)
    {
        if (null == newTarget)
        {
            return;
        }

        if (m_sceneCameraMode != null)
        {
            m_sceneCameraMode.SetTarget(null);
        }

        //角色在第三视角，TV
        if (newTarget.isFV == true)
        {
            newTarget.SwitchTV();
        }

        // The same readiness rule as SwitchToFV applies. For any non-null target, crosshairs are
        // always hidden in third person.
        if (null != newTarget.modelUnit && newTarget.modelUnit.modelLoaded && newTarget.heroData.alive == true)
        {
            //摄像机在跟随，TV
            if (!(m_sceneCameraMode is ET.Client.SceneCameraMode_HeroMain))
            {
                m_sceneCameraMode = CameraManager.singleton.cameraCtrl.SwitchMode<ET.Client.SceneCameraMode_HeroMain>();
            }

            newTarget.modelUnit.AttachSceneCamera();
        }

        GameDispatcher.Dispatch<bool>("ui_show_crosshairs", false);
    }

    //----菜单和Tab键切换了
    private void SwitchNext()
    {
        // Cycling is refused while the local hero exists and is alive, so only a dead player or a
        // spectator can change target.
        if (null != HeroMain.singleton && HeroMain.singleton.heroData.alive)
        {
            return;
        }

        Logger.Log("SwitchNext");
        // In a spectating world every camp is eligible; otherwise only the local hero's camp is.
        // An interval of 1 steps forward through the hero list.
        HeroOther nextWatch = (global::졶.WorldManager.singleton.IsWatch() == true) ? this.GetNextHeroAnyCamp(1) : this.GetNextHero(1);
        this.SwitchWatchHero(nextWatch);
    }

    //----菜单和Tab键切换了
    private void SwitchPre()
    {
        if (null != HeroMain.singleton && HeroMain.singleton.heroData.alive)
        {
            return;
        }

        Logger.Log("SwitchPre");
        // Works like SwitchNext with an interval of -1, stepping backwards.
        HeroOther preWatch = (global::졶.WorldManager.singleton.IsWatch() == true) ? this.GetNextHeroAnyCamp(-1) : this.GetNextHero(-1);
        this.SwitchWatchHero(preWatch);
    }


    //切换观察对象；sameTarget是否和上次一样的目标
    private void SwitchWatchHero(HeroOther newTarget, bool sameTarget = false)
    {
        // A null target means FindNextHero found no living, loaded hero. The event lets listeners
        // react, and the current target is kept.
        if (null == newTarget)
        {
            GameDispatcher.Dispatch("player_no_player_can_watch");
            Logger.Log("没有其他英雄可以观战");
            return;
        }

        // Choosing the current hero again is ignored unless sameTarget asks for the view to be
        // reapplied.
        if (m_watchHero == newTarget && sameTarget == false)
        {
            return;
        }

        //切换前一个watchHero的显示方式
        if (m_watchHero != null && m_watchHero.released != true)
        {
            // The outgoing hero is put back to third person, unless it has already been released.
            if (m_watchHero.modelUnitType == EModelUnitType.FV)
            {
                m_watchHero.SwitchTV();
            }
        }
            
        m_watchHero = newTarget;

        // In FREE mode neither branch runs. The target is recorded, but the camera stays where it
        // is.
        if (m_ViewMode == EWatchViewMode.TV)
        {
            this.SwitchToTV(newTarget);
        }
        else if (m_ViewMode == EWatchViewMode.FV)
        {
            this.SwitchToFV(newTarget);
        }

        //派发这个事件，传出观察目标
        GameDispatcher.Dispatch<HeroBase>("watch_switch_to_hero", (HeroBase)newTarget);
        //末尾取消显示技能效果
        GameDispatcher.Dispatch<WatchManager, bool, string, string>("ui_show_skill_effect", this, false, "", "");
    }

    //找到下一个watch目标,自己阵营内的
    private HeroOther GetNextHero(int interval = 1)
    {
        List<HeroBase> heros = new List<HeroBase>();
        List<HeroBase> heroList = global::졶.WorldManager.singleton.GetHeroList();

        for (int i = 0; i < heroList.Count; i++)
        {
            HeroBase hero = heroList[i];

            // Candidates are other non-servant heroes in the local hero's camp. HeroMain.singleton
            // must exist here because its camp is read.
            if (hero != HeroMain.singleton && hero.isServant == false && hero.heroData.camp == HeroMain.singleton.heroData.camp)
            {
                heros.Add(hero);
            }
        }

        return FindNextHero(heros,interval);
    }

    //找到下一个watch目标,全阵营的
    private HeroOther GetNextHeroAnyCamp(int interval = 1)
    {
        List<HeroBase> heros = new List<HeroBase>();
        List<HeroBase> dic = global::졶.WorldManager.singleton.GetHeroList();

        for (int i = 0; i < dic.Count; i++)
        {
            HeroBase hero = dic[i];

            // Only servants and the local hero are excluded, so heroes of any camp can be picked.
            if (hero.isServant == false && hero != HeroMain.singleton)
            {
                heros.Add(hero);
            }
        }

        return FindNextHero(heros, interval);
    }

    private HeroOther FindNextHero(List<HeroBase> tList, int interval = 1)
    {
        // Returns null for an empty list, or when no entry has a loaded model and a living hero.
        if (tList == null || tList.Count == 0)
        {
            return null;
        }
        else if (tList.Count == 1)
        {
            // With one candidate the index is left unchanged, and that hero is returned if it is
            // ready.
            HeroBase hero = tList[0];
            if (hero != null && hero.modelUnit != null && hero.modelUnit.gameObject != null && hero.heroData != null && hero.heroData.alive == true)
            {
                return hero as HeroOther;
            }
        }
        else
        {
            int count = tList.Count;
            // nowIndex marks the starting point. m_watchIndex may have been set against a longer
            // earlier list, hence the modulo.
            int nowIndex = m_watchIndex % count;

            do
            {
                // Adding count before the modulo keeps the index non-negative on a backward step.
                // Example with count 3: from index 0 with interval -1, 0 - 1 + 3 = 2 and 2 % 3 =
                // 2. Going forward from 2, 2 + 1 + 3 = 6 and 6 % 3 = 0.
                m_watchIndex += interval;
                m_watchIndex += count;
                m_watchIndex = m_watchIndex % count;
                HeroBase hero = tList[m_watchIndex];

                // The loop ends when it comes back to nowIndex. With a step of 1 or -1, every
                // other candidate is tried once and the starting hero is tried last.
                if (hero != null && hero.modelUnit != null && hero.modelUnit.gameObject != null && hero.heroData != null && hero.heroData.alive == true)
                {
                    // A candidate that is not a HeroOther turns into null here.
                    return hero as HeroOther;
                }

            } while (m_watchIndex != nowIndex);
        }

        return null;
    }

    //当观察模式改变时：（鼠标F键切换）
    private void OnSceneCameraModeChanged(SceneCameraModeBase sceneCameraMode)
    {
        //在自由上帝视角滑动屏幕，不能切换到自由观战
        if (global::졶.WorldManager.singleton.IsWatch())
        {
            // In a spectating world any camera mode is adopted. Otherwise only a first-person mode
            // keeps the watch going, and any other mode ends it.
            m_sceneCameraMode = sceneCameraMode;    
        }
        else if (sceneCameraMode is SceneCameraMode_HeroMainFV)
        {
            m_sceneCameraMode = sceneCameraMode;
        }
        else
        {
            EndWatch();
        }
    }


    //当有玩家退出时：
    private void OnPlayerLeave(int actorID)
    {
        //要移除观察目标；观察目标的idl
        if (m_watchHero != null && m_watchHero.id == actorID)
        {
            //移除当前目标
            if (m_watchHero.modelUnitType == EModelUnitType.FV)
            {
                m_watchHero.SwitchTV();
            }

            m_watchHero = null;

            //需要选下一个目标
            if (global::졶.WorldManager.singleton.IsWatch())
            {
                // When the watched hero leaves, a spectator stops following that player's id, so
                // SwitchNext and later events fall back to m_followCamp.
                BattleDataCenter.singleton.watchTarget = null;
            }
           
            //观察自己被杀的人,切换为使用自己的
            if (global::졶.WorldManager.singleton.IsWatch())
            {
                m_followTargetId = 0;
            }
         
            // SwitchNext does nothing while the local hero is alive, which leaves no target.
            SwitchNext();
        }
        else if (global::졶.WorldManager.singleton.IsWatch() && m_followTargetId != 0)
        {
            FightLeaveRole leaveRole = null;
            // If the followed player leaves before being watched, following switches to that
            // player's camp, so a loaded or revived hero of that camp can be picked next.
            if (global::졶.WorldManager.GetLeaveRoles().TryGetValue(actorID, out leaveRole) && leaveRole.playerId == m_followTargetId)
            {
                m_followTargetId = 0;
                m_followCamp = leaveRole.camp;
            }
        }
    }

    //当有玩家进入时：（重连会进入）
    private void OnPlayerEnter(GameRoleData gameRoleData)
    {
    }



    //当英雄加载的时候：（包括重连，自己比别人后加载出来）
    private void OnHeroLoaded(HeroModelUnit heroModelUnit)
    {
        // A reconnecting spectator with no target takes the first loaded hero that fits the follow
        // rule. That is the followed player's id, or, with no id, the follow camp, where a camp of
        // 0 matches any hero.
        HeroBase newHeroLoaded = heroModelUnit.hero;

        //重连的情况：
        if (global::졶.WorldManager.singleton.IsWatch() && watchHero == null)
        {
            //观察的目标加载出来的情况：
            if ((m_followTargetId != 0 && newHeroLoaded.heroData.id == m_followTargetId) || (m_followTargetId == 0 && (m_followCamp == 0 || newHeroLoaded.heroData.camp == m_followCamp)))
            {
                this.SwitchNextHero(newHeroLoaded);
            }
        }
        else if (m_watchHero != null && m_watchHero.id == newHeroLoaded.id)
        {
            // The same id on a different object means the hero was rebuilt, so the new object
            // becomes the target. The reference differs, so sameTarget is not needed.
            if (m_watchHero != newHeroLoaded)
            {
                this.SwitchWatchHero(newHeroLoaded as HeroOther);
            }
            else if (newHeroLoaded.heroData.alive == true && m_ViewMode != EWatchViewMode.FREE)
            {
                // The watched object itself finished loading. The current mode is reapplied so the
                // camera attaches now that the model exists.
                SwitchViewMode(m_ViewMode);
            }
        }
    }

    //当选择视角的时候：（自动切换规则）
    private void NextViewMode()
    {
        // TV becomes FV, and any other mode, FREE included, becomes TV.
        EWatchViewMode vm = (m_ViewMode == EWatchViewMode.TV) ? EWatchViewMode.FV : EWatchViewMode.TV;
        SwitchViewMode(vm);
    }

    //当切子到自由视角的时候：
    public void SwitchFreeViewMode()
    {
        // Free view is offered only in a spectating world.
        if (!global::졶.WorldManager.singleton.IsWatch())
        {
            return;
        }

        m_ViewMode = EWatchViewMode.FREE;

        if (m_sceneCameraMode != null)
        {
            m_sceneCameraMode.SetTarget(null);
        }

        //之前观察的目标，切换成TV
        if (m_watchHero != null)
        {
            //切回TV
            if (m_watchHero.modelUnitType == EModelUnitType.FV)
            {
                m_watchHero.SwitchTV();
            }

            // The watched hero is dropped, but m_watchIndex is kept, so later cycling resumes from
            // the last position.
            m_watchHero = null;
        }

        if (null == m_freeSpectator)
        {
            this.InitFreeSpectator();
        }

        // The free spectator's model is shown, and the first-person camera mode is attached to it.
        m_freeSpectator.ShowModelUnit();

        //摄像机在跟随，上帝视角
        if (!(m_sceneCameraMode is SceneCameraMode_HeroMainFV))
        {
            m_sceneCameraMode = CameraManager.singleton.cameraCtrl.SwitchMode<SceneCameraMode_HeroMainFV>();
        }

        m_freeSpectator.modelUnit.AttachSceneCamera();

        GameDispatcher.Dispatch<bool>("ui_show_crosshairs", false);
        GameDispatcher.Dispatch<bool>("ui_show_joyback", true);
        // The no-target event is sent because no hero is watched in free view.
        GameDispatcher.Dispatch("player_no_player_can_watch");
    }

    //真正切换TV-FV
    public void SwitchViewMode(EWatchViewMode viewMode)
    {
        // Leaving FREE hides the free spectator's model and the joystick back. With no hero to
        // return to, the new mode is set and SwitchNext picks a target, which then receives that
        // mode.
        if (m_ViewMode == EWatchViewMode.FREE && m_freeSpectator != null)
        {
            GameDispatcher.Dispatch<bool>("ui_show_joyback", false);

            if (m_sceneCameraMode != null)
            {
                m_sceneCameraMode.SetTarget(null);
            }

            m_freeSpectator.HideModelUnit();

            if (m_watchHero == null)
            {

                m_ViewMode = viewMode;
                SwitchNext();
                return;
            }
        }  

        m_ViewMode = viewMode;

        //有观察目标：切换视角模式，并且目标活着
        if (m_watchHero != null && m_watchHero.heroData.alive == true)
        {
            // A dead target keeps the new mode, but the camera is not moved here.
            if (m_ViewMode == EWatchViewMode.TV)
            {
                this.SwitchToTV(m_watchHero);
            }
            else if (m_ViewMode == EWatchViewMode.FV)
            {
                this.SwitchToFV(m_watchHero);
            }
        }
    }

    //设置观察的对象
    public void SetFollowInfo(int actorId, int followCamp, bool forceFollow)
    {
        m_followTargetId = actorId;
        m_followCamp = followCamp;
        // The follow camp is also stored as the main camp in BattleDataCenter.
        BattleDataCenter.singleton.heroMainCamp = m_followCamp;

        List<HeroBase> dic = global::졶.WorldManager.singleton.GetHeroList();
        bool follow = false;
 
        // The first ready hero that matches wins. Example: with id 7 given, hero 7 not loaded and
        // forceFollow false, the id drops to 0 in the middle of the loop, so heroes later in the
        // list are matched by m_followCamp instead.
        for (int i = 0, n = dic.Count; i < n; i++)
        {
            HeroBase hero = dic[i];

            if (hero.heroData != null)
            {
                if (m_followTargetId != 0 && hero.heroData.id == m_followTargetId)
                {
                    if (hero.modelUnit != null && hero.modelUnit.modelLoaded && hero.heroData.alive)
                    {
                        // the actor asked for may be the player's own hero (the play of the game)
                        this.SwitchNextHero(hero);
                        follow = true;
                        break;
                    }
                    //因为follow==0 所有可能人数不足，所以断线重连无法设置，这里强制设一次
                    else if (forceFollow == false)
                    {
                        m_followTargetId = 0;
                    }
                }
                else if (m_followTargetId == 0 && hero.heroData.camp == m_followCamp && hero.modelUnit != null && hero.modelUnit.modelLoaded && hero.heroData.alive)
                {
                    this.SwitchNextHero(hero as HeroOther);
                    follow = true;
                    break;
                }
            }
        }
      
        // With forceFollow true, the id of a target that is not ready is kept, so OnHeroLoaded or
        // OnHeroRevive can pick that player when they appear.
        if (follow == false && forceFollow == false)
        {
            m_followTargetId = 0;
        }
    }

    private void SwitchNextHero(HeroBase hero)
    {
        // The target is published to BattleDataCenter, and watch_change_role is sent before the
        // switch.
        BattleDataCenter.singleton.watchTarget = hero.heroData.mRoleData;
        BattleDataCenter.singleton.heroMainID = hero.id;
        GameDispatcher.Dispatch("watch_change_role");
        // Once the followed player is found, following turns into following that player's camp, so
        // later automatic picks come from the same camp.
        if (m_followTargetId != 0)
        {
            m_followTargetId = 0;
            m_followCamp = hero.heroData.camp;
        }

        // A hero that is not a HeroOther becomes null here and takes the no-player path in
        // SwitchWatchHero.
        this.SwitchWatchHero(hero as HeroOther);
    }

    //当观察的英雄被角色模型创建完毕的时候：（自动切换规则）
    private void OnHeroRevive(HeroBase hero)
    {
        //设置过滤操作，过滤掉观战者
        if (global::졶.WorldManager.singleton.IsWatch())
        {
            //或者是watchHero原理切换，或者是watchHero重新初始化
            if (watchHero == null)
            {
                // Unlike OnHeroLoaded, a follow camp of 0 here matches only heroes of camp 0, and
                // the model must exist.
                if (((m_followTargetId != 0 && hero.heroData.id == m_followTargetId) || (m_followTargetId == 0 && hero.heroData.camp == m_followCamp)) && hero.modelUnit != null)
                {
                    this.SwitchNextHero(hero as HeroOther);
                }
            }
            else if (m_watchHero == hero)
            {
                // The revived watched hero gets the camera back in the current mode. In FREE mode
                // nothing is done.
                if (m_ViewMode == EWatchViewMode.TV)
                {
                    if (m_sceneCameraMode != null)
                    {
                        m_sceneCameraMode.SetTarget(null);
                    }

                    //C2018新的摄像机切换方式
                    if (!(m_sceneCameraMode is ET.Client.SceneCameraMode_HeroMain))
                    {
                        m_sceneCameraMode = CameraManager.singleton.cameraCtrl.SwitchMode<ET.Client.SceneCameraMode_HeroMain>();
                    }

                    hero.modelUnit.AttachSceneCamera();

                    GameDispatcher.Dispatch<bool>("ui_show_crosshairs", false);
                }
                else if (m_ViewMode == EWatchViewMode.FV)
                {
                    // FV also switches the hero's model to first person and shows crosshairs.
                    m_watchHero.SwitchFV();

                    if (m_sceneCameraMode != null)
                    {
                        m_sceneCameraMode.SetTarget(null);
                    }

                    //C2018新的摄像机切换方式
                    if (!(m_sceneCameraMode is SceneCameraMode_HeroMainFV))
                    {
                        m_sceneCameraMode = CameraManager.singleton.cameraCtrl.SwitchMode<SceneCameraMode_HeroMainFV>();
                    }

                    hero.modelUnit.AttachSceneCamera();

                    GameDispatcher.Dispatch<bool>("ui_show_crosshairs", true);
                }
            }
        }
        else if (hero.isHeroMain)
        {
            // Outside spectating, the local hero's revival ends the watching of other players.
            EndWatch();
        }
    }

    //玩家复活
    private void PlayerRevive(HeroBase hero)
    {
        if (global::졶.WorldManager.singleton.IsWatch() && BattleDataCenter.singleton.mainRoleData == null)
        {
            if ((m_followTargetId != 0 && hero.heroData.id == m_followTargetId) || (m_followTargetId == 0 && hero.heroData.camp == m_followCamp))
            {
                if (hero.modelUnit != null)
                {
                    this.SwitchNextHero(hero as HeroOther);
                }
             }
        }
    }

    //当有玩家死亡的时候
    private void OnHeroDied(HeroBase atkHero, HeroBase target)
    {
        //当观察的人死亡了
        if (target == watchHero)
        {
            // Only the crosshair is hidden; the dead hero stays the target until another is
            // chosen.
            GameDispatcher.Dispatch<bool>("ui_show_crosshairs",false);
        }
    }

    /// <summary>
    /// 移除观察对象；
    /// </summary>
    public void EndWatch()
    {
        // The hero goes back to third person before being dropped. The camera mode's target is
        // then cleared and the reference released.
        if (m_watchHero != null)
        {
            if (m_watchHero.isFV)
            {
                m_watchHero.SwitchTV();
            }

            m_watchHero = null;
        }

        if (m_sceneCameraMode != null)
        {
            m_sceneCameraMode.SetTarget(null);
            m_sceneCameraMode = null;
        }
    }

    //当前视角
    public bool isFV
    {
        get { return m_ViewMode == EWatchViewMode.FV; }
    }

    public bool isFree
    {
        get { return m_ViewMode == EWatchViewMode.FREE; }
    }

    public SceneCameraModeBase sceneCameraMode
    {
        get
        {
            return m_sceneCameraMode;
        }
    }

    public WatchInputCtrl watchInputCtrl
    {
        get
        {
            return m_watchInputCtrl;
        }
    }

    //-----------------------private var
    public static WatchManager     singleton;
    //自由观战进程
    private FreeSpectator       m_freeSpectator;

    //当前观察用户idx
    private int                 m_watchIndex;      
    //当前观察的英雄
    private HeroOther           m_watchHero;           
    //自己观察模式
    private SceneCameraModeBase         m_sceneCameraMode;
    //设置观察的目标
    private long                m_followTargetId;   
    //设置观察的阵营
    private int                 m_followCamp;
    //当前观察视角
    private EWatchViewMode      m_ViewMode = EWatchViewMode.TV;
    //是否已释放
    private bool                m_released = false;
    private WatchInputCtrl      m_watchInputCtrl;
    //-------------------------end private

    //--------------------public 
    public FreeSpectator freeSpectator
    {
        get
        {
            return m_freeSpectator;
        }
    }
    //--------------------public 
    public HeroOther watchHero
    {
        get
        {
            return m_watchHero;
        }
    }
}
