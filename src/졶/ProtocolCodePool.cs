/*
 * Maps each of a series of player, item, fight, room and corps message kinds to a newly built
 * object. Every method takes no arguments, calls the parameterless constructor of exactly one toc_
 * type and returns that object typed as toc_base. No method reads or writes a field, so there is
 * no shared state: the methods can be called in any order and any number of times. Each call
 * allocates a new instance rather than handing back a stored one. Because the methods are private
 * and static, only code inside ProtocolCodePool can call them.
 */
namespace 졶
{
    internal static partial class ProtocolCodePool
    {
        /// <summary>
        /// The name of each factory is Create followed by the PascalCase form of its type's name
        /// without the toc_ prefix. Here player, bind, account, query and rewarded become
        /// PlayerBindAccountQueryRewarded, and the method yields
        /// toc_player_bind_account_query_rewarded. Keeping this mapping for a new type lets its
        /// factory be found by name alone.
        /// </summary>
        static toc_base CreatePlayerBindAccountQueryRewarded()
        {
            return new toc_player_bind_account_query_rewarded();
        }
        static toc_base CreatePlayerSeasonReward()
        {
            return new toc_player_season_reward();
        }
        /// <summary>
        /// The info and info_update messages are separate types with separate factories. Picking
        /// the wrong one would still compile, because both return toc_base.
        /// </summary>
        static toc_base CreatePlayerSendFriendInfo()
        {
            return new toc_player_send_friend_info();
        }
        static toc_base CreatePlayerSendFriendInfoUpdate()
        {
            return new toc_player_send_friend_info_update();
        }
        static toc_base CreatePlayerCloseFriendItemList()
        {
            return new toc_player_close_friend_item_list();
        }
        static toc_base CreatePlayerIdealFriendInfo()
        {
            return new toc_player_ideal_friend_info();
        }
        static toc_base CreatePlayerIdealFriendOp()
        {
            return new toc_player_ideal_friend_op();
        }
        static toc_base CreatePlayerGetIdealFriendInfo()
        {
            return new toc_player_get_ideal_friend_info();
        }
        static toc_base CreatePlayerViewCommentGuideInfo()
        {
            return new toc_player_view_comment_guide_info();
        }
        static toc_base CreatePlayerCommentGuideComment()
        {
            return new toc_player_comment_guide_comment();
        }
        static toc_base CreatePlayerTakeCommentReward()
        {
            return new toc_player_take_comment_reward();
        }
        /// <summary>
        /// Ban, unban and query each get their own type, so the ban-chat flow needs three distinct
        /// objects rather than one reused object with a mode flag.
        /// </summary>
        static toc_base CreatePlayerBanChat()
        {
            return new toc_player_ban_chat();
        }
        static toc_base CreatePlayerUnbanChat()
        {
            return new toc_player_unban_chat();
        }
        static toc_base CreatePlayerQueryBanChatData()
        {
            return new toc_player_query_ban_chat_data();
        }
        static toc_base CreatePlayerSocialFriendsInfo()
        {
            return new toc_player_social_friends_info();
        }
        static toc_base CreatePlayerTakeBindAccountReward()
        {
            return new toc_player_take_bind_account_reward();
        }
        static toc_base CreatePlayerNotifyBindAccountInfo()
        {
            return new toc_player_notify_bind_account_info();
        }
        /// <summary>
        /// Sharedcoin stays a single lowercased word in the method name, because the type spells it
        /// as one word, sharedcoin, with no underscore to split on.
        /// </summary>
        static toc_base CreatePlayerViewSharedcoinData()
        {
            return new toc_player_view_sharedcoin_data();
        }
        static toc_base CreatePlayerNotifyShareLink()
        {
            return new toc_player_notify_share_link();
        }
        /// <summary>
        /// The item group has three factories: new, update and del. Each concrete type must be
        /// implicitly convertible to toc_base, or the return statement would not compile.
        /// </summary>
        static toc_base CreateItemNew()
        {
            return new toc_item_new();
        }
        static toc_base CreateItemUpdate()
        {
            return new toc_item_update();
        }
        static toc_base CreateItemDel()
        {
            return new toc_item_del();
        }
        /// <summary>
        /// toc_fight_base is built with new like every other type here, so it cannot be an abstract
        /// class. Despite its name, it is one concrete fight message among the rest and goes
        /// through the same toc_base return path.
        /// </summary>
        static toc_base CreateFightBase()
        {
            return new toc_fight_base();
        }
        /// <summary>
        /// Every call builds a separate object, so two move messages created one after the other
        /// never share an instance. Filling in one leaves the other untouched.
        /// </summary>
        static toc_base CreateFightMove()
        {
            return new toc_fight_move();
        }
        static toc_base CreateFightFixpos()
        {
            return new toc_fight_fixpos();
        }
        static toc_base CreateFightFire()
        {
            return new toc_fight_fire();
        }
        static toc_base CreateFightHit()
        {
            return new toc_fight_hit();
        }
        static toc_base CreateFightAtk()
        {
            return new toc_fight_atk();
        }
        static toc_base CreateFightMultiAtk()
        {
            return new toc_fight_multi_atk();
        }
        static toc_base CreateFightMsg()
        {
            return new toc_fight_msg();
        }
        static toc_base CreateFightLeave()
        {
            return new toc_fight_leave();
        }
        static toc_base CreateFightSwitchWeapon()
        {
            return new toc_fight_switch_weapon();
        }
        static toc_base CreateFightDelDropItem()
        {
            return new toc_fight_del_drop_item();
        }
        static toc_base CreateFightAddDropItem()
        {
            return new toc_fight_add_drop_item();
        }
        static toc_base CreateFightDropList()
        {
            return new toc_fight_drop_list();
        }
        /// <summary>
        /// The bomb-planting steps use three distinct types: start, stop and the set itself. The
        /// defuse steps repeat that pattern below. A caller needs the matching factory for each
        /// step, because the return type alone does not tell them apart.
        /// </summary>
        static toc_base CreateFightStartSetBomb()
        {
            return new toc_fight_start_set_bomb();
        }
        static toc_base CreateFightStopSetBomb()
        {
            return new toc_fight_stop_set_bomb();
        }
        static toc_base CreateFightSetBomb()
        {
            return new toc_fight_set_bomb();
        }
        static toc_base CreateFightStartDefuseBomb()
        {
            return new toc_fight_start_defuse_bomb();
        }
        static toc_base CreateFightStopDefuseBomb()
        {
            return new toc_fight_stop_defuse_bomb();
        }
        static toc_base CreateFightDefuseBomb()
        {
            return new toc_fight_defuse_bomb();
        }
        static toc_base CreateFightBombBurst()
        {
            return new toc_fight_bomb_burst();
        }
        static toc_base CreateFightReload()
        {
            return new toc_fight_reload();
        }
        static toc_base CreateFightJump()
        {
            return new toc_fight_jump();
        }
        static toc_base CreateFightStand()
        {
            return new toc_fight_stand();
        }
        static toc_base CreateFightCrouch()
        {
            return new toc_fight_crouch();
        }
        static toc_base CreateFightEnter()
        {
            return new toc_fight_enter();
        }
        static toc_base CreateFightGameInfo()
        {
            return new toc_fight_game_info();
        }
        static toc_base CreateFightGameScore()
        {
            return new toc_fight_game_score();
        }
        static toc_base CreateFightJoin()
        {
            return new toc_fight_join();
        }
        static toc_base CreateFightActorstate()
        {
            return new toc_fight_actorstate();
        }
        static toc_base CreateFightUseSkill()
        {
            return new toc_fight_use_skill();
        }
        static toc_base CreateFightChantSkill()
        {
            return new toc_fight_chant_skill();
        }
        static toc_base CreateFightCancelSkill()
        {
            return new toc_fight_cancel_skill();
        }
        static toc_base CreateFightMaulHeavily()
        {
            return new toc_fight_maul_heavily();
        }
        static toc_base CreateFightActorDie()
        {
            return new toc_fight_actor_die();
        }
        static toc_base CreateFightState()
        {
            return new toc_fight_state();
        }
        /// <summary>
        /// The group prefix keeps same-named actions apart. CreateFightChat yields toc_fight_chat,
        /// while CreateRoomChat further down yields toc_room_chat, a different type.
        /// </summary>
        static toc_base CreateFightChat()
        {
            return new toc_fight_chat();
        }
        /// <summary>
        /// Joining as a spectator exists in both the fight and room groups, as
        /// toc_fight_join_spectator and toc_room_join_spectator. Each has its own factory.
        /// </summary>
        static toc_base CreateFightJoinSpectator()
        {
            return new toc_fight_join_spectator();
        }
        static toc_base CreateFightLeaveSpectator()
        {
            return new toc_fight_leave_spectator();
        }
        static toc_base CreateFightCanVoteKick()
        {
            return new toc_fight_can_vote_kick();
        }
        static toc_base CreateFightBeginVoteKick()
        {
            return new toc_fight_begin_vote_kick();
        }
        static toc_base CreateFightVoteKick()
        {
            return new toc_fight_vote_kick();
        }
        static toc_base CreateFightVoteKickResult()
        {
            return new toc_fight_vote_kick_result();
        }
        static toc_base CreateFightStartRescue()
        {
            return new toc_fight_start_rescue();
        }
        static toc_base CreateFightStopRescue()
        {
            return new toc_fight_stop_rescue();
        }
        static toc_base CreateFightAchieve()
        {
            return new toc_fight_achieve();
        }
        static toc_base CreateFightActorRescued()
        {
            return new toc_fight_actor_rescued();
        }
        /// <summary>
        /// Revivecoin is one lowercased word in both the method name and the type name, as in
        /// toc_fight_survival_use_revivecoin. Following the usual splitting rule would wrongly give
        /// revive_coin.
        /// </summary>
        static toc_base CreateFightSurvivalUseRevivecoin()
        {
            return new toc_fight_survival_use_revivecoin();
        }
        static toc_base CreateFightSurvivalRevive()
        {
            return new toc_fight_survival_revive();
        }
        static toc_base CreateFightSurvivalNeedRevivecoin()
        {
            return new toc_fight_survival_need_revivecoin();
        }
        static toc_base CreateFightSurvivalState()
        {
            return new toc_fight_survival_state();
        }
        static toc_base CreateFightSurvivalExpenditure()
        {
            return new toc_fight_survival_expenditure();
        }
        static toc_base CreateFightHideState()
        {
            return new toc_fight_hide_state();
        }
        static toc_base CreateFightSelectDisguise()
        {
            return new toc_fight_select_disguise();
        }
        static toc_base CreateFightPraise()
        {
            return new toc_fight_praise();
        }
        static toc_base CreateFightAtkWrong()
        {
            return new toc_fight_atk_wrong();
        }
        static toc_base CreateFightSceneItems()
        {
            return new toc_fight_scene_items();
        }
        static toc_base CreateFightTotalSceneItems()
        {
            return new toc_fight_total_scene_items();
        }
        static toc_base CreateFightGameResult()
        {
            return new toc_fight_game_result();
        }
        static toc_base CreateFightThrowWeapon()
        {
            return new toc_fight_throw_weapon();
        }
        static toc_base CreateFightArenaBeginInfo()
        {
            return new toc_fight_arena_begin_info();
        }
        static toc_base CreateFightArenaEndInfo()
        {
            return new toc_fight_arena_end_info();
        }
        static toc_base CreateFightBombInfo()
        {
            return new toc_fight_bomb_info();
        }
        static toc_base CreateFightScore()
        {
            return new toc_fight_score();
        }
        static toc_base CreateFightKingCamp()
        {
            return new toc_fight_king_camp();
        }
        static toc_base CreateFightKingSolo()
        {
            return new toc_fight_king_solo();
        }
        static toc_base CreateFightWeaponMotion()
        {
            return new toc_fight_weapon_motion();
        }
        static toc_base CreateFightGameShop()
        {
            return new toc_fight_game_shop();
        }
        static toc_base CreateFightDefendState()
        {
            return new toc_fight_defend_state();
        }
        static toc_base CreateFightWeaponAwakenSkill()
        {
            return new toc_fight_weapon_awaken_skill();
        }
        /// <summary>
        /// This name breaks the usual splitting rule. Whether2Human maps to whether2human, with the
        /// digit fused to both neighbours and no underscores, rather than whether_2_human.
        /// </summary>
        static toc_base CreateFightWhether2Human()
        {
            return new toc_fight_whether2human();
        }
        /// <summary>
        /// Zombie2Human also collapses into a single segment, zombie2human. The type is
        /// toc_fight_start_zombie2human.
        /// </summary>
        static toc_base CreateFightStartZombie2Human()
        {
            return new toc_fight_start_zombie2human();
        }
        static toc_base CreateFightSelectEquip()
        {
            return new toc_fight_select_equip();
        }
        static toc_base CreateFightSelectZombie()
        {
            return new toc_fight_select_zombie();
        }
        static toc_base CreateFightActorLife()
        {
            return new toc_fight_actor_life();
        }
        static toc_base CreateFightActorGodEnd()
        {
            return new toc_fight_actor_god_end();
        }
        static toc_base CreateFightActorBuffList()
        {
            return new toc_fight_actor_buff_list();
        }
        static toc_base CreateFightActorPos()
        {
            return new toc_fight_actor_pos();
        }
        static toc_base CreateFightActorFightLevel()
        {
            return new toc_fight_actor_fight_level();
        }
        static toc_base CreateFightChangeRole()
        {
            return new toc_fight_change_role();
        }
        static toc_base CreateFightActorImmune()
        {
            return new toc_fight_actor_immune();
        }
        static toc_base CreateFightActorType()
        {
            return new toc_fight_actor_type();
        }
        static toc_base CreateFightUpdateActorType()
        {
            return new toc_fight_update_actor_type();
        }
        /// <summary>
        /// The fusion here is partial. Actor2BigHeadKing becomes actor2big_head_king: the digit
        /// joins actor and big, while head and king stay separate segments.
        /// </summary>
        static toc_base CreateFightActor2BigHeadKing()
        {
            return new toc_fight_actor2big_head_king();
        }
        static toc_base CreateFightFinalTime()
        {
            return new toc_fight_final_time();
        }
        static toc_base CreateFightAiAction()
        {
            return new toc_fight_ai_action();
        }
        static toc_base CreateFightAttackFailed()
        {
            return new toc_fight_attack_failed();
        }
        static toc_base CreateFightSelectRole()
        {
            return new toc_fight_select_role();
        }
        static toc_base CreateFightHeroTime()
        {
            return new toc_fight_hero_time();
        }
        static toc_base CreateFightGhostJump()
        {
            return new toc_fight_ghost_jump();
        }
        static toc_base CreateFightTeamHeroLevel()
        {
            return new toc_fight_team_hero_level();
        }
        static toc_base CreateFightRushDone()
        {
            return new toc_fight_rush_done();
        }
        static toc_base CreateFightAiSkill()
        {
            return new toc_fight_ai_skill();
        }
        static toc_base CreateFightDotaCampInfo()
        {
            return new toc_fight_dota_camp_info();
        }
        static toc_base CreateFightDotaState()
        {
            return new toc_fight_dota_state();
        }
        static toc_base CreateFightEnergy()
        {
            return new toc_fight_energy();
        }
        static toc_base CreateFightRoundBest()
        {
            return new toc_fight_round_best();
        }
        static toc_base CreateFightPlayAnimation()
        {
            return new toc_fight_play_animation();
        }
        static toc_base CreateFightGameStartTime()
        {
            return new toc_fight_game_start_time();
        }
        static toc_base CreateFightRoleSelectList()
        {
            return new toc_fight_role_select_list();
        }
        static toc_base CreateFightRecord()
        {
            return new toc_fight_record();
        }
        static toc_base CreateFightWaitTime()
        {
            return new toc_fight_wait_time();
        }
        static toc_base CreateFightSelectBuff()
        {
            return new toc_fight_select_buff();
        }
        static toc_base CreateFightSelectHero()
        {
            return new toc_fight_select_hero();
        }
        static toc_base CreateFightChangeHero()
        {
            return new toc_fight_change_hero();
        }
        static toc_base CreateFightSceneSound()
        {
            return new toc_fight_scene_sound();
        }
        static toc_base CreateFightContribute()
        {
            return new toc_fight_contribute();
        }
        static toc_base CreateFightUpdateTarget()
        {
            return new toc_fight_update_target();
        }
        static toc_base CreateFightSetPower()
        {
            return new toc_fight_set_power();
        }
        static toc_base CreateFightRevive()
        {
            return new toc_fight_revive();
        }
        static toc_base CreateFightBattleSettle()
        {
            return new toc_fight_battle_settle();
        }
        static toc_base CreateFightEndSettle()
        {
            return new toc_fight_end_settle();
        }
        static toc_base CreateFightEndSettleReward()
        {
            return new toc_fight_end_settle_reward();
        }
        /// <summary>
        /// CreateFightAddRobot and CreateRoomAddRobot build different types, toc_fight_add_robot
        /// and toc_room_add_robot, even though the action name is the same.
        /// </summary>
        static toc_base CreateFightAddRobot()
        {
            return new toc_fight_add_robot();
        }
        static toc_base CreateFightUseLifebag()
        {
            return new toc_fight_use_lifebag();
        }
        static toc_base CreateFightMiscData()
        {
            return new toc_fight_misc_data();
        }
        /// <summary>
        /// Poweron and Poweroff are single lowercased words, matching toc_fight_poweron and
        /// toc_fight_poweroff. They are not split into power_on and power_off.
        /// </summary>
        static toc_base CreateFightPoweron()
        {
            return new toc_fight_poweron();
        }
        static toc_base CreateFightPoweroff()
        {
            return new toc_fight_poweroff();
        }
        static toc_base CreateFightSpecialActorList()
        {
            return new toc_fight_special_actor_list();
        }
        static toc_base CreateFightSpecialActorJoin()
        {
            return new toc_fight_special_actor_join();
        }
        static toc_base CreateFightSpecialActorLeave()
        {
            return new toc_fight_special_actor_leave();
        }
        static toc_base CreateFightSpecialActorUpdate()
        {
            return new toc_fight_special_actor_update();
        }
        static toc_base CreateFightDisppart()
        {
            return new toc_fight_disppart();
        }
        static toc_base CreateFightReinhardtBarrierSwitch()
        {
            return new toc_fight_reinhardt_barrier_switch();
        }
        static toc_base CreateFightActorsCamp()
        {
            return new toc_fight_actors_camp();
        }
        static toc_base CreateFightActorsRevive()
        {
            return new toc_fight_actors_revive();
        }
        static toc_base CreateFightSpecialActorDie()
        {
            return new toc_fight_special_actor_die();
        }
        static toc_base CreateFightDoGuide()
        {
            return new toc_fight_do_guide();
        }
        static toc_base CreateFightActorEnergy()
        {
            return new toc_fight_actor_energy();
        }
        static toc_base CreateFightSceneClose()
        {
            return new toc_fight_scene_close();
        }
        static toc_base CreateFightFollowInfo()
        {
            return new toc_fight_follow_info();
        }
        static toc_base CreateFightAddMotion()
        {
            return new toc_fight_add_motion();
        }
        static toc_base CreateFightDelMotion()
        {
            return new toc_fight_del_motion();
        }
        static toc_base CreateFightClearMotion()
        {
            return new toc_fight_clear_motion();
        }
        /// <summary>
        /// Every word of PlayOfTheGameInfo becomes its own segment, including of and the, which
        /// gives toc_fight_play_of_the_game_info.
        /// </summary>
        static toc_base CreateFightPlayOfTheGameInfo()
        {
            return new toc_fight_play_of_the_game_info();
        }
        /// <summary>
        /// Start, stop, prepare and skip for video are four separate types. Each factory returns
        /// only its own kind.
        /// </summary>
        static toc_base CreateFightStartVideo()
        {
            return new toc_fight_start_video();
        }
        static toc_base CreateFightStopVideo()
        {
            return new toc_fight_stop_video();
        }
        static toc_base CreateFightPrepareVideo()
        {
            return new toc_fight_prepare_video();
        }
        static toc_base CreateFightSkipVideo()
        {
            return new toc_fight_skip_video();
        }
        static toc_base CreateFightUpdateRank()
        {
            return new toc_fight_update_rank();
        }
        static toc_base CreateFightHeroBroadcast()
        {
            return new toc_fight_hero_broadcast();
        }
        static toc_base CreateFightUseSkillFail()
        {
            return new toc_fight_use_skill_fail();
        }
        static toc_base CreateFightShowTime()
        {
            return new toc_fight_show_time();
        }
        static toc_base CreateFightJoinGameEndTeam()
        {
            return new toc_fight_join_game_end_team();
        }
        static toc_base CreateFightQuitGameEndTeam()
        {
            return new toc_fight_quit_game_end_team();
        }
        static toc_base CreateFightGameEndTeamPlayerCnt()
        {
            return new toc_fight_game_end_team_player_cnt();
        }
        static toc_base CreateFightIdealFriendShowId()
        {
            return new toc_fight_ideal_friend_show_id();
        }
        /// <summary>
        /// The room group begins here. These factories follow the same pattern as the fight group,
        /// one new toc_room_ object per call with no arguments.
        /// </summary>
        static toc_base CreateRoomInfo()
        {
            return new toc_room_info();
        }
        static toc_base CreateRoomJoinPlayer()
        {
            return new toc_room_join_player();
        }
        static toc_base CreateRoomJoinReferee()
        {
            return new toc_room_join_referee();
        }
        /// <summary>
        /// Joining a room as a player, referee or spectator uses three separate types. Which one is
        /// built depends only on which factory is called.
        /// </summary>
        static toc_base CreateRoomJoinSpectator()
        {
            return new toc_room_join_spectator();
        }
        static toc_base CreateRoomLeaveRoom()
        {
            return new toc_room_leave_room();
        }
        static toc_base CreateRoomLeader()
        {
            return new toc_room_leader();
        }
        static toc_base CreateRoomChangeSide()
        {
            return new toc_room_change_side();
        }
        static toc_base CreateRoomChangeIdentity()
        {
            return new toc_room_change_identity();
        }
        static toc_base CreateRoomSetRule()
        {
            return new toc_room_set_rule();
        }
        static toc_base CreateRoomInvite()
        {
            return new toc_room_invite();
        }
        static toc_base CreateRoomRefuseInvite()
        {
            return new toc_room_refuse_invite();
        }
        static toc_base CreateRoomAddRobot()
        {
            return new toc_room_add_robot();
        }
        static toc_base CreateRoomChat()
        {
            return new toc_room_chat();
        }
        static toc_base CreateRoomStartGame()
        {
            return new toc_room_start_game();
        }
        /// <summary>
        /// The corps group repeats the group word in the action. CreateCorpsCreateCorps corresponds
        /// to toc_corps_create_corps, with corps appearing twice.
        /// </summary>
        static toc_base CreateCorpsCreateCorps()
        {
            return new toc_corps_create_corps();
        }
        static toc_base CreateCorpsData()
        {
            return new toc_corps_data();
        }
        static toc_base CreateCorpsGetList()
        {
            return new toc_corps_get_list();
        }
        static toc_base CreateCorpsApplyEnter()
        {
            return new toc_corps_apply_enter();
        }
        static toc_base CreateCorpsAgreeApply()
        {
            return new toc_corps_agree_apply();
        }
        static toc_base CreateCorpsRefuseApply()
        {
            return new toc_corps_refuse_apply();
        }
        static toc_base CreateCorpsQuit()
        {
            return new toc_corps_quit();
        }
        static toc_base CreateCorpsChangeIcon()
        {
            return new toc_corps_change_icon();
        }
        static toc_base CreateCorpsUpdateNotice()
        {
            return new toc_corps_update_notice();
        }
        static toc_base CreateCorpsChangeMemberType()
        {
            return new toc_corps_change_member_type();
        }
        static toc_base CreateCorpsSetLeader()
        {
            return new toc_corps_set_leader();
        }
        static toc_base CreateCorpsKickMember()
        {
            return new toc_corps_kick_member();
        }
        static toc_base CreateCorpsDismiss()
        {
            return new toc_corps_dismiss();
        }
        static toc_base CreateCorpsMessage()
        {
            return new toc_corps_message();
        }
        static toc_base CreateCorpsViewInfo()
        {
            return new toc_corps_view_info();
        }
        /// <summary>
        /// The three notify factories are kept separate: apply, members and infos, with logs just
        /// below. Each has its own toc_corps_notify_ type.
        /// </summary>
        static toc_base CreateCorpsNotifyApply()
        {
            return new toc_corps_notify_apply();
        }
        static toc_base CreateCorpsNotifyMembers()
        {
            return new toc_corps_notify_members();
        }
        static toc_base CreateCorpsNotifyInfos()
        {
            return new toc_corps_notify_infos();
        }
        static toc_base CreateCorpsNotifyLogs()
        {
            return new toc_corps_notify_logs();
        }
        static toc_base CreateCorpsDonateTribute()
        {
            return new toc_corps_donate_tribute();
        }
        static toc_base CreateCorpsUpgradeLevel()
        {
            return new toc_corps_upgrade_level();
        }
        /// <summary>
        /// The lottery names run words together in lowercase, such as getlotterycounts,
        /// openlottery, uselottery and buylotterybox. The method names mirror this with only the
        /// first letter capitalised: CreateCorpsGetlotterycounts.
        /// </summary>
        static toc_base CreateCorpsGetlotterycounts()
        {
            return new toc_corps_getlotterycounts();
        }
        static toc_base CreateCorpsOpenlottery()
        {
            return new toc_corps_openlottery();
        }
        static toc_base CreateCorpsUselottery()
        {
            return new toc_corps_uselottery();
        }
        /// <summary>
        /// This is the last corps factory. Like every method above, it returns a new
        /// toc_corps_buylotterybox viewed as toc_base and keeps no reference to it.
        /// </summary>
        static toc_base CreateCorpsBuylotterybox()
        {
            return new toc_corps_buylotterybox();
        }
    }
}
