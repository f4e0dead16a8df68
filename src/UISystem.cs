/*
 * Drives which UI panels are shown as the game moves between login, hall and battle, by reacting
 * to dispatcher events and server messages. Init registers the event handlers: battle-scene load
 * clears panels and picks the battle panel by map, fight type and watch or replay state, while
 * hall-scene load and settle end both go through OnOpenHall to rebuild the hall. Login success
 * sends a batch of data requests. The Toc_ handlers show error tips, the death panel and match
 * results. PanelRaise's static caches carry a settle result and its rewards between those
 * handlers, OnLoadBattleScene and RefreshEndSettleReward.
 */
using UnityEngine;
using System;
using System.Linq;

public static class UISystem
{

    public static Transform panelRoomParent;


    /// <summary>
    /// Registers the five dispatcher handlers; events dispatched before this call get no UI
    /// reaction from this class.
    /// </summary>
    public static void Init()
    {
        /**常规UI监听**/
        GameDispatcher.AddEventListener("game_battle_scene_loaded", OnLoadBattleScene);
        // Hall-scene load and "ui_settle_end" both end in OnOpenHall, so the hall is rebuilt the
        // same way either way.
        GameDispatcher.AddEventListener("game_hall_scene_loaded", OnLoadHallScene);

        GameDispatcher.AddEventListener("login_sucess", OnReqFinished);
        GameDispatcher.AddEventListener("ui_settle_end", OnOpenHall);
        GameDispatcher.AddEventListener("heromain_heroid_update", OnSwitchHero);
    }

    static void OnLoadBattleScene()
    {
        Logger.Log("UISystem OnLoadBattleScene");
        // Nothing happens unless the scene manager reports the battle scene as initialised.
        if (global::졶.SceneManager.singleton.m_isInitBattleScene)
        {
            // Non-mobile platforms are forced to full screen here; OnLoadHallScene turns it back
            // off only on web.
            if (!Driver.isMobilePlatform)
            {
                UIManager.fullScreen = true;
            }
            // Hall panels are destroyed and resources collected before any battle panel is
            // created.
            UIManager.DestroyAllPanel();
            ResourceManager.GarbageCollect();
            GameDispatcher.Dispatch("guideGameIn");
            // Map 10000 takes its own branch: it sends a change to hero 1001 and locks hero
            // switching, skipping music, panel choice and settle handling; OnSwitchHero shows
            // PanelGuideBattle on the same map.
            if (global::졶.WorldManager.singleton.GetMapId() == 10000)
            {
                NetClient.Send(new tos_fight_change_hero { hero_id = 1001 });
                if (HeroMain.singleton != null)
                    HeroMain.singleton.ForbidSwitch = true;
            }
            else
            {
                // Battle music plays only for a live match, not when watching or playing back a
                // record.
                if (!global::졶.WorldManager.singleton.IsWatch() && !BattleRecordManager.singleton.isPlaying)
                    AudioManager.PlayBattleBgm(0f);
                // Checks run in order: a "corps" fight type shows PanelSBattle; a player shows
                // PanelSBattle for "heroramdom" rules, else hero selection; a live watcher gets
                // PanelSBattle, PanelWatch and the camera; a replay gets only the camera.
                if (global::졶.WorldManager.singleton.GetFightType().Contains("corps"))
                {
                    UIManager.ShowPanel<PanelSBattle>();
                }
                else if (!global::졶.WorldManager.singleton.IsWatch())
                {
                    if (global::졶.WorldManager.singleton.GetGameRuleLine().Type.Contains("heroramdom"))
                    {
                        UIManager.ShowPanel<PanelSBattle>();
                        Logger.Log("<color=#66FF33>[Arcade Mode]Hero Selection interface should not be shown for random hero capture objective: p_fight_role.hero_id为0</color>");
                    }
                    else
                    {
                        UIManager.ShowPanel<PanelSelectHero>(new object[] { false });
                    }
                }
                else if (!BattleRecordManager.singleton.isPlaying)
                {
                    UIManager.ShowPanel<PanelSBattle>();
                    UIManager.PopPanel<PanelWatch>(null, true, null, false);
                    CameraManager.singleton.camera.enabled = true;
                }
                else
                {
                    CameraManager.singleton.camera.enabled = true;
                }
                UIManager.PopPanel<PanelMatchEndTip>(null, true, null, false);
                // A settle result that Toc_fight_end_settle cached earlier is shown now; outside
                // "hero_teach" all panels are cleared first.
                if (PanelRaise.cache_fight_end_settle != null)
                {
                    if (global::졶.WorldManager.singleton.GetGameRuleLine().GameType != "hero_teach")
                    {
                        UIManager.DestroyAllPanel();
                    }
                    UIManager.ShowPanel<PanelRaise>(new object[] { PanelRaise.cache_fight_end_settle });
                }
                else if (BattleDataCenter.singleton == null || BattleDataCenter.singleton.gameState >= GameState.Over)
                {
                    NetClient.Send(new tos_fight_leave() { is_kick_out = true });
                }
            }

            // Adds the helper to the Driver object only if absent; this runs for map 10000 as
            // well.
            ExtendFuncHelper.AddMissingComponent<UIBattleSceneOpenControlHelper>(Driver.singleton.gameObject);
        }
    }

    static void OnLoadHallScene()
    {
        // Only web leaves full screen; other platforms keep the state the battle load set.
        if (Driver.m_platform == EnumPlatform.web)
        {
            UIManager.fullScreen = false;
        }
        ResourceManager.GarbageCollect();

        OnOpenHall();
    }

    static void OnSwitchHero()
    {
        // A null WorldManager makes the comparison false, so nothing is shown outside battle.
        if (global::졶.WorldManager.singleton?.IsInBattle() == true)
        {
            if (global::졶.WorldManager.singleton.GetMapId() == 10000)
            {
                UIManager.ShowPanel<PanelGuideBattle>();
                return;
            }
            UIManager.ShowPanel<PanelSBattle>();
        }
    }

    static void OnOpenHall()
    {
        // Clearing first means the hall panel is created fresh after any battle panels.
        UIManager.DestroyAllPanel();
        ShowHallMessageBox.TryShowHallMessageBox();
        ResourceManager.showlog = false;
        UIManager.PopPanel<PanelHall>(null, false, null, true, LayerType.Chat, false);
        // Both singletons still existing marks a return from battle: "hero_teach" also pops the
        // training panel, then the hero is released.
        if (BattleDataCenter.singleton != null && HeroMain.singleton != null)
        {
            if (global::졶.WorldManager.singleton.GetGameRuleLine().GameType == "hero_teach")
                UIManager.PopPanel<PanelHeroTrain>(null, true);
            HeroMain.singleton.Release(false);
        }
    }

    /// <summary>
    /// 登录成功
    /// </summary>
    static void OnReqFinished()
    {
        // Stops music and opens the hall the same way OnOpenHall does, but without destroying
        // panels first.
        AudioManager.StopBgMusic();
        UIManager.PopPanel<PanelHall>(null, false, null, true, LayerType.Chat, false);

        // Requests go out back to back; nothing here waits for replies.
        NetClient.Send(new tos_player_item_equip_data());
        NetClient.Send(new tos_player_signin_data());
        NetClient.Send(new tos_player_first_recharge_data());
        NetClient.Send(new tos_player_recharge_welfare_list());
        NetClient.Send(new tos_player_event_list());
        NetClient.Send(new tos_player_hero_rune_page());
        // Close-friend caches are emptied before their lists are requested again, so entries from
        // an earlier session are not mixed in.
        FriendModel.m_closeFriendOp.Clear();
        FriendModel.m_closeFriend.Clear();
        FriendModel.RequestFriendList(true);
        FriendModel.RequestCloseFriendList(true);
        FriendModel.RequestCloseFriendOpList(true);
        MasterManager.Send_tos_master_apply_list();
        MasterManager.Send_tos_master_list();

        FriendModel.RequestRcmndList(true);
        FriendModel.RequestMasterList(true);
        FriendModel.RequestMasterGiftData(true);

        StreetModel.InitStreetModel();

        //賽季
        NetClient.Send(new tos_player_season_reward());
        QuizManager.Send_tos_player_quiz_update();
        NetClient.Send(new tos_corps_get_data());
        NetClient.Send(new tos_player_experience_card_data());
        NetClient.Send(new tos_player_fight_reward_extra());

        //等级重置开启
        {
            Game.PlayerProxy.SendAttribute("reset_honor");
        }

        //检测是否有将要重置的上赛季Cache
        {
            // A last-season reset already cached is shown once and then cleared, so it does not
            // pop again on the next login.
            if (Game.PlayerProxy.resetHonorData != null)
            {
                UIManager.PopPanel<PanelRankLevelLastSeason>(new object[] { Game.PlayerProxy.resetHonorData }, true);
                Game.PlayerProxy.resetHonorData = null;
            }
        }

        TimerBoxProto.send_view_crown_box_info();
        TimerBoxProto.send_view_win_box_info();

        AchieveManager.RequestAchievement();
    }

    static void Toc_player_err_msg(toc_player_err_msg proto)
    {
        // Branches are tried in order and the first match wins, so a "buy_item" or "start_match"
        // error is handled the same in or out of battle.
        if (proto.proto_type == "player" && proto.proto_key == "buy_item")
        {
            UIManager.PopChatOrMsg(proto.err_msg);
        }
        else if (proto.proto_type == "player" && proto.proto_key == "start_match" && proto.err_msg != "Matching")
        {
            //避免轮询开房和匹配的报错
            UIManager.PopChatOrMsg(proto.err_msg);
            // The matching tip is hidden so it does not stay up after the match request failed.
            if (UIManager.IsOpen<PanelMatchingTips>())
            {
                UIManager.HidePanel<PanelMatchingTips>();
            }
        }
        else if (global::졶.WorldManager.singleton?.IsInBattle() == true)
        {
            UIManager.PopChatOrMsg(proto.err_msg);
        }
        else if (proto.proto_type == "login" && proto.proto_key == "create")
        {
            UIManager.PopChatOrMsg(proto.err_msg);
            Driver.SendLogServer(1100, "code:{0} msg:{1}", proto.err_code, proto.err_msg);
        }
        else if (proto.proto_type == "login" && proto.proto_key == "select")
        {
            UIManager.ShowTipPanel(proto.err_msg);
            Driver.SendLogServer(1110, "code:{0} msg:{1}", proto.err_code, proto.err_msg);
        }
        else if (proto.proto_type == "login" && proto.proto_key == "verify")
        {
            // Code 100002 on verify is logged as 1108; web offers ReloadGame, other platforms
            // quit, and the tip survives scene loads.
            if (proto.err_code == 100002)
            {
                Driver.SendLogServer(1108, "code:{0} msg:{1}", proto.err_code, proto.err_msg);
                if (Application.isWebPlayer)
                    UIManager.ShowTipPanel("Login info expired. Please refresh the game (F5)", ReloadGame, null, true).DontDestroyOnLoad = true;
                else
                    UIManager.ShowTipPanel("Login info expired. Please launch the game again.", Application.Quit, null, true).DontDestroyOnLoad = true;
            }
            else
            {
                // Code 0 is not logged but is still shown, and the login button is re-enabled.
                if (proto.err_code != 0)
                    Driver.SendLogServer(1107, "code:{0} msg:{1}", proto.err_code, proto.err_msg);
                var panel = UIManager.ShowTipPanel(proto.err_msg);
                if (panel != null)
                    panel.DontDestroyOnLoad = true;
                GameDispatcher.Dispatch("login_enable_btn");
            }
        }
        else
        {
            UIManager.PopChatOrMsg(proto.err_msg);
        }

        //Token到期的处理
        if (proto.err_code == 100001)
        {
            Driver.SendLogServer(1108, "code:{0} msg:{1}", proto.err_code, proto.err_msg);
            Logger.Log("Tokey过期，重新登录平台");
            SdkManager.TokeyOverdue = true;
            // On PC a quit tip is shown, yet SdkManager.Login still runs after it.
            if (Driver.m_platform == EnumPlatform.pc)
            {
                UIManager.ShowTipPanel("Login info expired. Please quit and log in again.", Application.Quit, null, false, false, "Quit");
            }
            SdkManager.Login();
            GameDispatcher.Dispatch("login_enable_btn");
        }

        // Both ban and unban keys refresh the shown ban time.
        if (proto.proto_key == "ban_chat" || proto.proto_key == "unban_chat")
            GameDispatcher.Dispatch("ui_update_ban_time");

        global::졶.점.졶(proto);
    }

    static void Toc_player_critical_msg(toc_player_critical_msg proto)
    {
        UIManager.ShowTipPanel(proto.msg);
    }

    static void Toc_fight_join_spectator(toc_fight_join_spectator proto)
    {
        global::졶.WorldManager.ShowTip(proto.spectator.name + "Observe", Color.blue, 18);
    }

    static void Toc_fight_end_settle(toc_fight_end_settle proto)
    {
        // With battle data present and "hero_teach" rules nothing is cached, so OnLoadBattleScene
        // will not show a result.
        if (BattleDataCenter.singleton != null && global::졶.WorldManager.singleton.GetGameRuleLine().GameType == "hero_teach")
            PanelRaise.cache_fight_end_settle = null;
        else
            PanelRaise.cache_fight_end_settle = proto;

        // Level and exp are taken from roleData when the result arrives and stored beside the
        // cached result.
        PanelRaise.cache_old_exp = PlayerSystem.roleData.exp;
        PanelRaise.cache_old_lvl = PlayerSystem.roleData.level;

        // 停止技能持续音效
        if (HeroMain.singleton != null && HeroMain.singleton.modelUnit != null && HeroMain.singleton.modelUnit.skillSoundFxTarget != null)
        {
            SoundManager.Instance.StopSoundFx(HeroMain.singleton.modelUnit.skillSoundFxTarget);
        }

        // Once a replay manager exists past its Prepare stage, the result is shown at once;
        // otherwise it waits in the cache for OnLoadBattleScene.
        if (ReplayManager.singleton != null && ReplayManager.singleton.replayStage != ReplayStageEnum.Prepare)
        {
            UIManager.DestroyAllPanel();
            Lanratix.FightManager.Instance.Release();
            if (BattleDataCenter.singleton != null && global::졶.WorldManager.singleton.GetGameRuleLine().GameType == "hero_teach")
                return; //体验课种不显示结算
            UIManager.ShowPanel<PanelRaise>(new object[] { proto });
        }
    }

    static void Toc_fight_actor_die(toc_fight_actor_die proto)
    {
        // Watchers never get the death panel.
        if (global::졶.WorldManager.singleton.IsWatch())
        {
            return;
        }
        // Only the main role's death counts, and it is skipped while the result panel is open.
        if (BattleDataCenter.singleton.mainRoleData != null && proto.actor_id == BattleDataCenter.singleton.mainRoleData.uid)
        {
            PanelRaise panel = UIManager.GetPanel<PanelRaise>();
            if (panel != null && panel.IsOpen() == true)
                return;
            UIManager.PopPanel<PanelDeath>(new object[] { proto }, true, null, false);
        }
    }

    static void Toc_fight_end_settle_reward(toc_fight_end_settle_reward proto)
    {
        PanelRaise.expinfo = proto;
        // The reward is always stored; it is shown now only if a replay is past Prepare or
        // PanelRaise is open, otherwise a later RefreshEndSettleReward call shows it.
        if ((ReplayManager.singleton != null && ReplayManager.singleton.replayStage != ReplayStageEnum.Prepare) || (UIManager.GetPanel<PanelRaise>() != null && UIManager.GetPanel<PanelRaise>().IsOpen() == true))
        {
            RefreshEndSettleReward();
        }
    }

    /// <summary>
    /// Reads the stored reward without clearing it, so each call shows its effects again.
    /// </summary>
    public static void RefreshEndSettleReward()
    {
        if (PanelRaise.expinfo != null)
        {
            toc_fight_end_settle_reward proto = PanelRaise.expinfo;

            //显示升段特效
            TDScoreTitle curTitle = ConfigManager.GetConfig<ConfigScoreTitle>().GetTitleByScore(proto.honor_old);
            // Titles are looked up for the old score and old plus gain; with no title for either,
            // nothing is shown.
            TDScoreTitle newTitle = ConfigManager.GetConfig<ConfigScoreTitle>().GetTitleByScore(proto.honor_old + proto.honor2add);
            if (newTitle != null && curTitle != null)
            {
                // A start from zero with any gain counts as a rise even when both titles match,
                // e.g. honor_old 0 and honor2add 30.
                if (proto.honor_old == 0 && proto.honor2add > 0 || newTitle.ID > curTitle.ID)
                {
                    Logger.Log("段位提升");
                    // The rank-up panel appears only for fight types "match#4" and "match#10".
                    if (global::졶.WorldManager.singleton.GetFightType() == "match#" + 4 || global::졶.WorldManager.singleton.GetFightType() == "match#" + 10)
                        UIManager.PopPanel<PanelScoreUp>(new object[] { proto.honor_old + proto.honor2add, newTitle }, true, null, false, LayerType.POP, false);
                }
            }

            //显示公会硬币
            if (proto.corps_coin > 0)
            {
                // The coins are shown as item 5014 in a one-item array, with corps_coin as the
                // count.
                ItemInfo[] itemInfoArr = new ItemInfo[1];

                ItemInfo itemInfo = new ItemInfo();
                itemInfo.ID = 5014;
                itemInfo.cnt = proto.corps_coin;
                itemInfoArr[0] = itemInfo;
                PanelRewardItemTipsWithEffect.DoShow(itemInfoArr);
            }
        }
    }

    public static bool isMinimizeRoom = false;

    public static bool isNormalBack = false;

    public static bool isShowRecharge = false;

    public static bool bShowAntiGameTip = false;

    static void Toc_player_game_time_today(toc_player_game_time_today proto)
    {
        if (proto.anti_addiction == 2)
        {
            // Set only when anti_addiction is 2 and never reset in this class.
            bShowAntiGameTip = true;
        }

        AntiAddictionManager.Instance.gameTime = proto.game_time;
        // The raw value is cast straight to AntiAddictionState.
        AntiAddictionManager.Instance.state = (AntiAddictionState)proto.anti_addiction;
    }

    static void Toc_player_send_mail_gift(toc_player_send_mail_gift data)
    {
        UIManager.PopChatOrMsg("Secret Gift Sent");
    }

    static void ReloadGame()
    {
        // Used as the web tip's callback for an expired login; sends the converted server id with
        // the "reloadGame" call.
        PlatformAPI.Call("reloadGame", SdkManager.ConvertGameServerID());
    }
}
