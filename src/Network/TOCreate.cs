/*
 * Collects parameterless factory methods that each build one new message object of a specific toc_
 * type and hand it back typed as toc_base. No method takes input, reads or writes shared state, or
 * caches its result, so the methods can be called in any order and each call yields a distinct
 * object. Because the methods carry no access modifier they are private, so only code inside
 * TOCreate can call them; TOCreate is static and partial, so that code may sit in other parts of
 * the class. Each method name is its type name in PascalCase with the toc_ prefix dropped, with
 * one exception noted at its method.
 */
namespace Network
{
	internal static partial class TOCreate
	{
		/// <summary>
		/// CreateLoginVerifyOld builds toc_login_verify_old, a different type from the
		/// toc_login_verify returned by CreateLoginVerify below. The two names differ only by the
		/// Old suffix, so check which one a change is meant to touch.
		/// </summary>
		static toc_base CreateLoginVerifyOld()
		{
			// A new object is built on each call and nothing is stored in TOCreate. A caller that
			// fills in or changes this instance therefore cannot affect the object handed to the
			// next caller.
			return new toc_login_verify_old();
		}
		static toc_base CreateLoginCreate()
		{
			// The return expression is the whole body, as in every factory here. There is no
			// validation and no error path, so the only way a call can fail is an exception from
			// the toc_login_create constructor itself.
			return new toc_login_create();
		}
		static toc_base CreateLoginSelect()
		{
			return new toc_login_select();
		}
		static toc_base CreateLoginGetName()
		{
			return new toc_login_get_name();
		}
		/// <summary>
		/// Returns toc_login_verify, not the _old variant built by CreateLoginVerifyOld above.
		/// </summary>
		static toc_base CreateLoginVerify()
		{
			return new toc_login_verify();
		}
		static toc_base CreateLoginPing()
		{
			// Each call allocates a separate toc_login_ping. Code that calls this repeatedly gets
			// a fresh object every time rather than reusing one.
			return new toc_login_ping();
		}
		static toc_base CreatePlayerExeLua()
		{
			// The object comes back typed as toc_base. To reach toc_player_exe_lua members the
			// caller needs a cast: (toc_player_exe_lua)result throws InvalidCastException if given
			// another type, while result as toc_player_exe_lua yields null instead.
			return new toc_player_exe_lua();
		}
		static toc_base CreatePlayerViewPlayer()
		{
			// CreatePlayerViewPlayer builds its own type. Each View factory further down, from
			// career data through ranks, honor badge and crown box info, also builds its own type,
			// and none of them shares a type or an instance with another.
			return new toc_player_view_player();
		}

		static toc_base CreatePlayerErrMsg()
		{
			// toc_player_err_msg is distinct from toc_player_critical_msg and
			// toc_player_phone_error, which are built by their own factories further down.
			return new toc_player_err_msg();
		}
		static toc_base CreatePlayerItemEquipData()
		{
			return new toc_player_item_equip_data();
		}
		static toc_base CreatePlayerBuyItem()
		{
			return new toc_player_buy_item();
		}
		static toc_base CreatePlayerEquipItem()
		{
			// Equip and unequip build separate types, toc_player_equip_item and
			// toc_player_unequip_item, rather than one type with a flag.
			return new toc_player_equip_item();
		}
		static toc_base CreatePlayerUnequipItem()
		{
			return new toc_player_unequip_item();
		}
		static toc_base CreatePlayerBuyEquipBag()
		{
			return new toc_player_buy_equip_bag();
		}
		static toc_base CreatePlayerSetDefaultRole()
		{
			return new toc_player_set_default_role();
		}
		static toc_base CreatePlayerEquipBag()
		{
			// toc_player_equip_bag is a different type from toc_player_buy_equip_bag, which
			// CreatePlayerBuyEquipBag returns just above.
			return new toc_player_equip_bag();
		}
		static toc_base CreatePlayerChat()
		{
			// toc_player_chat, toc_player_chat_msg and the later toc_player_offline_chat_msg are
			// three separate types, each with its own factory.
			return new toc_player_chat();
		}
		static toc_base CreatePlayerChatMsg()
		{
			return new toc_player_chat_msg();
		}
		static toc_base CreatePlayerAudio()
		{
			return new toc_player_audio();
		}
		static toc_base CreatePlayerRankList()
		{
			// The method names copy each type's own word split. This one is RankList for
			// rank_list, while the later FriendRanklist and RanklistReward follow the single word
			// ranklist in their type names.
			return new toc_player_rank_list();
		}
		static toc_base CreatePlayerNotice()
		{
			return new toc_player_notice();
		}
		static toc_base CreatePlayerWeaponStrengthenData()
		{
			return new toc_player_weapon_strengthen_data();
		}
		static toc_base CreatePlayerWeaponTrainInfo()
		{
			return new toc_player_weapon_train_info();
		}
		static toc_base CreatePlayerStartWeaponTrain()
		{
			return new toc_player_start_weapon_train();
		}
		static toc_base CreatePlayerStopWeaponTrain()
		{
			return new toc_player_stop_weapon_train();
		}
		static toc_base CreatePlayerWeaponAwaken()
		{
			return new toc_player_weapon_awaken();
		}
		static toc_base CreatePlayerUpgradeWeaponStrengthenState()
		{
			return new toc_player_upgrade_weapon_strengthen_state();
		}
		static toc_base CreatePlayerWinStage()
		{
			return new toc_player_win_stage();
		}
		static toc_base CreatePlayerMailList()
		{
			// The mail factories build four separate types: mail_list, del_mail, new_mail and
			// send_mail_gift.
			return new toc_player_mail_list();
		}
		static toc_base CreatePlayerDelMail()
		{
			return new toc_player_del_mail();
		}
		static toc_base CreatePlayerNewMail()
		{
			return new toc_player_new_mail();
		}
		static toc_base CreatePlayerSendMailGift()
		{
			return new toc_player_send_mail_gift();
		}
		static toc_base CreatePlayerUseExchangeCode()
		{
			return new toc_player_use_exchange_code();
		}
		static toc_base CreatePlayerMyRanks()
		{
			return new toc_player_my_ranks();
		}
		static toc_base CreatePlayerFriendRanklist()
		{
			return new toc_player_friend_ranklist();
		}
		static toc_base CreatePlayerRanklistReward()
		{
			return new toc_player_ranklist_reward();
		}
		static toc_base CreatePlayerRoomInvitelist()
		{
			return new toc_player_room_invitelist();
		}
		static toc_base CreatePlayerSigninData()
		{
			return new toc_player_signin_data();
		}
		static toc_base CreatePlayerSignIn()
		{
			return new toc_player_sign_in();
		}
		static toc_base CreatePlayerWelfareData()
		{
			return new toc_player_welfare_data();
		}
		static toc_base CreatePlayerGetWelfareReward()
		{
			return new toc_player_get_welfare_reward();
		}
		static toc_base CreatePlayerGm()
		{
			return new toc_player_gm();
		}
		static toc_base CreatePlayerWeaponStrengthenInfo()
		{
			return new toc_player_weapon_strengthen_info();
		}
		static toc_base CreatePlayerSetIcon()
		{
			return new toc_player_set_icon();
		}
		static toc_base CreatePlayerGameReward()
		{
			return new toc_player_game_reward();
		}
		static toc_base CreatePlayerDoubleGameReward()
		{
			return new toc_player_double_game_reward();
		}
		static toc_base CreatePlayerDefaultFightRoles()
		{
			return new toc_player_default_fight_roles();
		}
		static toc_base CreatePlayerCriticalMsg()
		{
			return new toc_player_critical_msg();
		}
		static toc_base CreatePlayerRename()
		{
			return new toc_player_rename();
		}
		static toc_base CreatePlayerUseItem()
		{
			return new toc_player_use_item();
		}
		static toc_base CreatePlayerBuffList()
		{
			return new toc_player_buff_list();
		}
		static toc_base CreatePlayerCompound()
		{
			return new toc_player_compound();
		}
		static toc_base CreatePlayerRoomList()
		{
			return new toc_player_room_list();
		}
		static toc_base CreatePlayerTestAccessoryMeterial()
		{
			// The method name keeps the spelling of the type name
			// toc_player_test_accessory_meterial. Nothing ties a method name to the type it
			// builds, so the two must be kept in step by hand.
			return new toc_player_test_accessory_meterial();
		}
		static toc_base CreatePlayerEquipWeaponAccessory()
		{
			return new toc_player_equip_weapon_accessory();
		}
		static toc_base CreatePlayerUnequipWeaponAccessory()
		{
			return new toc_player_unequip_weapon_accessory();
		}
		static toc_base CreatePlayerBuybackWeaponAccessory()
		{
			return new toc_player_buyback_weapon_accessory();
		}
		static toc_base CreatePlayerFirstRechargeWelfare()
		{
			return new toc_player_first_recharge_welfare();
		}
		static toc_base CreatePlayerFirstRechargeData()
		{
			return new toc_player_first_recharge_data();
		}
		static toc_base CreatePlayerRechargeWelfareList()
		{
			return new toc_player_recharge_welfare_list();
		}
		static toc_base CreatePlayerExchangeList()
		{
			return new toc_player_exchange_list();
		}
		static toc_base CreatePlayerExchange()
		{
			return new toc_player_exchange();
		}
		static toc_base CreatePlayerExchangeNum()
		{
			return new toc_player_exchange_num();
		}
		static toc_base CreatePlayerRechargeInfo()
		{
			return new toc_player_recharge_info();
		}
		static toc_base CreatePlayerRechargeAssociatorInfo()
		{
			return new toc_player_recharge_associator_info();
		}
		static toc_base CreatePlayerRechargeSwitch()
		{
			return new toc_player_recharge_switch();
		}
		static toc_base CreatePlayerLottery()
		{
			// The lottery factories each return their own type. These are lottery,
			// get_lottery_rank, lottery_message, new_lottery, new_exchange_lottery, and further
			// down new_lottery_show, rune_lottery, rune_lottery_info and
			// lottery_points_clear_time.
			return new toc_player_lottery();
		}
		static toc_base CreatePlayerGetLotteryRank()
		{
			return new toc_player_get_lottery_rank();
		}
		static toc_base CreatePlayerLotteryMessage()
		{
			return new toc_player_lottery_message();
		}
		static toc_base CreatePlayerNewLottery()
		{
			return new toc_player_new_lottery();
		}
		static toc_base CreatePlayerNewExchangeLottery()
		{
			return new toc_player_new_exchange_lottery();
		}
		static toc_base CreatePlayerChannelList()
		{
			return new toc_player_channel_list();
		}
		static toc_base CreatePlayerExchangePoints()
		{
			return new toc_player_exchange_points();
		}
		/// <summary>
		/// CreatePlayerEventList returns toc_player_event_list. CreatePlayerEventlist further down
		/// returns the separate type toc_player_eventlist, so the two names differ only in the case
		/// of one letter. Swapping them yields an object of the wrong type, which a later cast to
		/// the expected type would reject.
		/// </summary>
		static toc_base CreatePlayerEventList()
		{
			return new toc_player_event_list();
		}
		static toc_base CreatePlayerCashGainInfo()
		{
			return new toc_player_cash_gain_info();
		}
		static toc_base CreatePlayerFriendRcmndList()
		{
			return new toc_player_friend_rcmnd_list();
		}
		static toc_base CreatePlayerFriendData()
		{
			return new toc_player_friend_data();
		}
		static toc_base CreatePlayerFriendMsg()
		{
			return new toc_player_friend_msg();
		}
		static toc_base CreatePlayerAddFriend()
		{
			return new toc_player_add_friend();
		}
		static toc_base CreatePlayerDelFriend()
		{
			return new toc_player_del_friend();
		}
		static toc_base CreatePlayerAgreeFan()
		{
			return new toc_player_agree_fan();
		}
		static toc_base CreatePlayerRefuseFan()
		{
			return new toc_player_refuse_fan();
		}
		static toc_base CreatePlayerAddBlack()
		{
			return new toc_player_add_black();
		}
		static toc_base CreatePlayerDelBlack()
		{
			return new toc_player_del_black();
		}
		static toc_base CreatePlayerGetdata()
		{
			// The method name keeps getdata as one word (Getdata) to match toc_player_getdata.
			return new toc_player_getdata();
		}
		static toc_base CreatePlayerRepairWeapons()
		{
			return new toc_player_repair_weapons();
		}
		static toc_base CreatePlayerGameRewardTimes()
		{
			return new toc_player_game_reward_times();
		}
		static toc_base CreatePlayerBlackmarketNotice()
		{
			return new toc_player_blackmarket_notice();
		}
		static toc_base CreatePlayerBlackmarketList()
		{
			return new toc_player_blackmarket_list();
		}
		static toc_base CreatePlayerMallRecord()
		{
			return new toc_player_mall_record();
		}
		static toc_base CreatePlayerGetZoneInfo()
		{
			return new toc_player_get_zone_info();
		}
		static toc_base CreatePlayerEditZone()
		{
			return new toc_player_edit_zone();
		}
		static toc_base CreatePlayerAchievementData()
		{
			// Achievement data, update, add and reward each build their own type. The View
			// variants near the end build further distinct types again.
			return new toc_player_achievement_data();
		}
		static toc_base CreatePlayerAchieveUpdate()
		{
			return new toc_player_achieve_update();
		}
		static toc_base CreatePlayerAchieveAdd()
		{
			return new toc_player_achieve_add();
		}
		static toc_base CreatePlayerGetAchieveReward()
		{
			return new toc_player_get_achieve_reward();
		}
		static toc_base CreatePlayerSetChenghao()
		{
			return new toc_player_set_chenghao();
		}
		static toc_base CreatePlayerTriggerGuide()
		{
			return new toc_player_trigger_guide();
		}
		static toc_base CreatePlayerServerValue()
		{
			return new toc_player_server_value();
		}
		static toc_base CreatePlayerSurvivalData()
		{
			return new toc_player_survival_data();
		}
		static toc_base CreatePlayerEventlist()
		{
			// Returns toc_player_eventlist, not the toc_player_event_list built by
			// CreatePlayerEventList. Check which spelling is wanted before changing either.
			return new toc_player_eventlist();
		}
		static toc_base CreatePlayerTakeEventReward()
		{
			return new toc_player_take_event_reward();
		}
		static toc_base CreatePlayerClientValue()
		{
			return new toc_player_client_value();
		}
		static toc_base CreatePlayerMissionData()
		{
			return new toc_player_mission_data();
		}
		static toc_base CreatePlayerModifyMission()
		{
			return new toc_player_modify_mission();
		}
		static toc_base CreatePlayerGetMissionReward()
		{
			return new toc_player_get_mission_reward();
		}
		static toc_base CreatePlayerOfflineChatMsg()
		{
			return new toc_player_offline_chat_msg();
		}
		static toc_base CreatePlayerIsOldplayer()
		{
			return new toc_player_is_oldplayer();
		}
		static toc_base CreatePlayerGetOldplayerGiftInfo()
		{
			return new toc_player_get_oldplayer_gift_info();
		}
		static toc_base CreatePlayerUseGiftbag()
		{
			return new toc_player_use_giftbag();
		}
		static toc_base CreatePlayerStageSurvivalData()
		{
			return new toc_player_stage_survival_data();
		}
		static toc_base CreatePlayerStageStar()
		{
			return new toc_player_stage_star();
		}
		static toc_base CreatePlayerGameTimeToday()
		{
			return new toc_player_game_time_today();
		}
		static toc_base CreatePlayerAntiAddiction()
		{
			return new toc_player_anti_addiction();
		}
		static toc_base CreatePlayerOptions()
		{
			return new toc_player_options();
		}
		static toc_base CreatePlayerTagList()
		{
			return new toc_player_tag_list();
		}
		static toc_base CreatePlayerUpdateTag()
		{
			return new toc_player_update_tag();
		}
		static toc_base CreatePlayerItemTransform()
		{
			return new toc_player_item_transform();
		}
		static toc_base CreatePlayerFlopReward()
		{
			return new toc_player_flop_reward();
		}
		static toc_base CreatePlayerNewLotteryShow()
		{
			return new toc_player_new_lottery_show();
		}
		static toc_base CreatePlayerCloseAgent()
		{
			return new toc_player_close_agent();
		}
		static toc_base CreatePlayerSetTitles()
		{
			return new toc_player_set_titles();
		}
		static toc_base CreatePlayerSubtypeRoomList()
		{
			return new toc_player_subtype_room_list();
		}
		static toc_base CreatePlayerDiamond2eventcoin002()
		{
			// Unlike the other factories, this method name drops an underscore:
			// Diamond2eventcoin002 builds toc_player_diamond2eventcoin_002. The name cannot be
			// mechanically turned back into the type name.
			return new toc_player_diamond2eventcoin_002();
		}
		static toc_base CreatePlayerAvailableChannel()
		{
			return new toc_player_available_channel();
		}
		static toc_base CreatePlayerTimelimitGift()
		{
			return new toc_player_timelimit_gift();
		}
		static toc_base CreatePlayerTimelimitGiftBuy()
		{
			return new toc_player_timelimit_gift_buy();
		}
		static toc_base CreatePlayerTimelimitGiftTime()
		{
			return new toc_player_timelimit_gift_time();
		}
		static toc_base CreatePlayerFoundationData()
		{
			return new toc_player_foundation_data();
		}
		static toc_base CreatePlayerGetFoundationReward()
		{
			return new toc_player_get_foundation_reward();
		}
		static toc_base CreatePlayerSetHeroSex()
		{
			return new toc_player_set_hero_sex();
		}
		static toc_base CreatePlayerWeaponAccessoryData()
		{
			return new toc_player_weapon_accessory_data();
		}
		static toc_base CreatePlayerWeaponAccessories()
		{
			return new toc_player_weapon_accessories();
		}
		static toc_base CreatePlayerPhasedPurchaseData()
		{
			// The four phased factories, purchase data and item update, new and del, each build a
			// separate type.
			return new toc_player_phased_purchase_data();
		}
		static toc_base CreatePlayerPhasedItemUpdate()
		{
			return new toc_player_phased_item_update();
		}
		static toc_base CreatePlayerPhasedItemNew()
		{
			return new toc_player_phased_item_new();
		}
		static toc_base CreatePlayerPhasedItemDel()
		{
			return new toc_player_phased_item_del();
		}
		static toc_base CreatePlayerStrengthenChip()
		{
			return new toc_player_strengthen_chip();
		}
		static toc_base CreatePlayerResetHonor()
		{
			return new toc_player_reset_honor();
		}
		static toc_base CreatePlayerEndSettleEvaluate()
		{
			return new toc_player_end_settle_evaluate();
		}
		static toc_base CreatePlayerEndSettleLike()
		{
			return new toc_player_end_settle_like();
		}
		static toc_base CreatePlayerEndSettleAddExp()
		{
			return new toc_player_end_settle_add_exp();
		}
		static toc_base CreatePlayerDailyMissionActivity()
		{
			return new toc_player_daily_mission_activity();
		}
		static toc_base CreatePlayerHeroMissionActivity()
		{
			return new toc_player_hero_mission_activity();
		}
		static toc_base CreatePlayerViewCareerData()
		{
			return new toc_player_view_career_data();
		}
		static toc_base CreatePlayerViewHeroCareerData()
		{
			return new toc_player_view_hero_career_data();
		}
		static toc_base CreatePlayerHeroDegree()
		{
			return new toc_player_hero_degree();
		}
		static toc_base CreatePlayerBuyRunePage()
		{
			// The rune factories are split by operation: buy page, name page, equip, sell,
			// lottery, lottery info, buy position, and later hero rune page, hero bind rune and
			// rune update. Each has its own type.
			return new toc_player_buy_rune_page();
		}
		static toc_base CreatePlayerNameRunePage()
		{
			return new toc_player_name_rune_page();
		}
		static toc_base CreatePlayerEquipRune()
		{
			return new toc_player_equip_rune();
		}
		static toc_base CreatePlayerSellRune()
		{
			return new toc_player_sell_rune();
		}
		static toc_base CreatePlayerRuneLottery()
		{
			return new toc_player_rune_lottery();
		}
		static toc_base CreatePlayerRuneLotteryInfo()
		{
			return new toc_player_rune_lottery_info();
		}
		static toc_base CreatePlayerBuyRunePos()
		{
			return new toc_player_buy_rune_pos();
		}
		static toc_base CreatePlayerSellItem()
		{
			return new toc_player_sell_item();
		}
		static toc_base CreatePlayerExperienceCardData()
		{
			return new toc_player_experience_card_data();
		}
		static toc_base CreatePlayerHeroRunePage()
		{
			return new toc_player_hero_rune_page();
		}
		static toc_base CreatePlayerHeroBindRune()
		{
			return new toc_player_hero_bind_rune();
		}
		static toc_base CreatePlayerCreditData()
		{
			return new toc_player_credit_data();
		}
		static toc_base CreatePlayerCreditHistory()
		{
			return new toc_player_credit_history();
		}
		static toc_base CreatePlayerBuyMallItem()
		{
			return new toc_player_buy_mall_item();
		}
		static toc_base CreatePlayerViewCardInfo()
		{
			return new toc_player_view_card_info();
		}
		static toc_base CreatePlayerEditCardInfo()
		{
			return new toc_player_edit_card_info();
		}
		static toc_base CreatePlayerFightRewardExtra()
		{
			return new toc_player_fight_reward_extra();
		}
		static toc_base CreatePlayerViewMatchHistory()
		{
			return new toc_player_view_match_history();
		}
		static toc_base CreatePlayerPhoneRegister()
		{
			// The phone register, verify, code and info types are built here.
			// toc_player_phone_error has its own factory further down.
			return new toc_player_phone_register();
		}
		static toc_base CreatePlayerPhoneVerify()
		{
			return new toc_player_phone_verify();
		}
		static toc_base CreatePlayerPhoneCode()
		{
			return new toc_player_phone_code();
		}
		static toc_base CreatePlayerPhoneInfo()
		{
			return new toc_player_phone_info();
		}
		static toc_base CreatePlayerRuneUpdate()
		{
			return new toc_player_rune_update();
		}
		static toc_base CreatePlayerReconnectMatch()
		{
			// Reconnect, give up and match state are three separate match types, each allocated
			// fresh per call.
			return new toc_player_reconnect_match();
		}
		static toc_base CreatePlayerGiveupMatch()
		{
			return new toc_player_giveup_match();
		}
		static toc_base CreatePlayerMatchState()
		{
			return new toc_player_match_state();
		}
		static toc_base CreatePlayerPhoneError()
		{
			return new toc_player_phone_error();
		}
		static toc_base CreatePlayerViewCreditData()
		{
			return new toc_player_view_credit_data();
		}
		static toc_base CreatePlayerViewHonorBadge()
		{
			return new toc_player_view_honor_badge();
		}
		static toc_base CreatePlayerLotteryPointsClearTime()
		{
			return new toc_player_lottery_points_clear_time();
		}
		static toc_base CreatePlayerWeeklyMissionActivity()
		{
			return new toc_player_weekly_mission_activity();
		}
		static toc_base CreatePlayerAchievementRewardedTime()
		{
			return new toc_player_achievement_rewarded_time();
		}
		static toc_base CreatePlayerAchievementLevelReward()
		{
			return new toc_player_achievement_level_reward();
		}
		static toc_base CreatePlayerGiftBagGetRealMoney()
		{
			return new toc_player_gift_bag_get_real_money();
		}
		static toc_base CreatePlayerHeroAutoConvert()
		{
			return new toc_player_hero_auto_convert();
		}
		static toc_base CreatePlayerQuizSelect()
		{
			// The quiz select, history, reward and update factories each return a distinct
			// toc_player_quiz_ type.
			return new toc_player_quiz_select();
		}
		static toc_base CreatePlayerQuizHis()
		{
			return new toc_player_quiz_his();
		}
		static toc_base CreatePlayerQuizReward()
		{
			return new toc_player_quiz_reward();
		}
		static toc_base CreatePlayerQuizUpdate()
		{
			return new toc_player_quiz_update();
		}
		static toc_base CreatePlayerFrameHeadUpdate()
		{
			// Frame head update, frame head data and equip frame head data are separate types. The
			// equip variant has its own factory below.
			return new toc_player_frame_head_update();
		}
		static toc_base CreatePlayerFrameHeadData()
		{
			return new toc_player_frame_head_data();
		}
		static toc_base CreatePlayerEquipFrameHeadData()
		{
			return new toc_player_equip_frame_head_data();
		}
		static toc_base CreatePlayerVipData()
		{
			return new toc_player_vip_data();
		}
		static toc_base CreatePlayerFriendDataByPage()
		{
			// The three paged list factories for friends, fans and black build separate types.
			// They are distinct from toc_player_friend_data, which is built by
			// CreatePlayerFriendData.
			return new toc_player_friend_data_by_page();
		}
		static toc_base CreatePlayerFansDataByPage()
		{
			return new toc_player_fans_data_by_page();
		}
		static toc_base CreatePlayerBlackDataByPage()
		{
			return new toc_player_black_data_by_page();
		}
		static toc_base CreatePlayerViewMasterInfo()
		{
			return new toc_player_view_master_info();
		}
		static toc_base CreatePlayerEquipHerobroadcast()
		{
			return new toc_player_equip_herobroadcast();
		}
		static toc_base CreatePlayerEventListStartLoginTime()
		{
			return new toc_player_event_list_start_login_time();
		}
		static toc_base CreatePlayerViewCrownBoxInfo()
		{
			// Crown box and win box messages are split into view, unlock and open types, and each
			// has its own factory. toc_player_timer_box_ow follows them.
			return new toc_player_view_crown_box_info();
		}
		static toc_base CreatePlayerOpenCrownBox()
		{
			return new toc_player_open_crown_box();
		}
		static toc_base CreatePlayerViewWinBoxInfo()
		{
			return new toc_player_view_win_box_info();
		}
		static toc_base CreatePlayerUnlockWinBox()
		{
			return new toc_player_unlock_win_box();
		}
		static toc_base CreatePlayerOpenWinBox()
		{
			return new toc_player_open_win_box();
		}
		static toc_base CreatePlayerTimerBoxOw()
		{
			return new toc_player_timer_box_ow();
		}
		static toc_base CreatePlayerSocialAction()
		{
			// toc_player_social_action and toc_player_social_state are separate types with
			// separate factories.
			return new toc_player_social_action();
		}
		static toc_base CreatePlayerSocialState()
		{
			return new toc_player_social_state();
		}
		static toc_base CreatePlayerViewAchievementData()
		{
			return new toc_player_view_achievement_data();
		}
		static toc_base CreatePlayerViewAchievementRewardedTime()
		{
			return new toc_player_view_achievement_rewarded_time();
		}
		static toc_base CreatePlayerViewRanks()
		{
			return new toc_player_view_ranks();
		}
		static toc_base CreatePlayerBindAccount()
		{
			// CreatePlayerBindAccount takes no parameters, so it cannot be given a prebuilt or
			// pooled object, and each call returns a new toc_player_bind_account.
			return new toc_player_bind_account();
		}
	}
}
