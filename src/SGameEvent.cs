using UnityEngine;


/// <summary>
/// 游戏事件定义
/// </summary>
public class SGameEvent
{

    /// <summary>
    /// 进入游戏
    /// </summary>
    public const string UI_ENTER_GAME = "ui_enter_game";

    /// <summary>
    /// 显示选择英雄
    /// </summary>
    public const string UI_SHOW_SELECT_HERO = "ui_show_select_hero";

    /// <summary>
    /// 显示准星
    /// </summary>
    public const string UI_SHOW_CROSSHAIR = "ui_show_crosshair";

    /// <summary>
    /// 瞄准人物
    /// </summary>
    public const string UI_AIMMING_HERO = "ui_aimming_hero";

    /// <summary>
    /// 取消瞄准
    /// </summary>
    public const string UI_NOAIMMING_HERO = "ui_noaimming_hero";

    /// <summary>
    /// 更新技能CD
    /// </summary>
    public const string UI_UPDATE_CD_SKILL = "ui_update_cd_skill";

    /// <summary>
    /// 更新技能图标
    /// </summary>
    public const string UI_UPDATE_SKILL_ICON = "ui_update_skill_icon";

    /// <summary>
    /// 显示技能CD
    /// </summary>
    public const string UI_SHOW_SKILL_CD = "ui_show_skill_cd";

    /// <summary>
    /// 显示技能图标
    /// </summary>
    public const string UI_SHOW_SKILL_ICON = "ui_show_skill_icon";

    /// <summary>
    /// 更新能量条数据
    /// </summary>
    public const string UI_UPDATE_POWER_PROGRESS = "ui_update_power_progress";
    /// <summary>
    /// 更新能量条数据 回放
    /// </summary>
    public const string UI_UPDATE_POWER_PROGRESS_WATCH = "ui_update_power_progress_watch";

    /// <summary>
    /// 更新自动瞄准进度条
    /// </summary>
    public const string UI_UPDATE_AUTOAIM_PROGRESS = "ui_update_autoaim_progress";

    /// <summary>
    /// 显示技能的动态背景
    /// </summary>
    public const string UI_SHOW_AUTO_ANI_SKILL = "ui_show_auto_ani_skill";


    /// <summary>
    /// 清除操作界面CD
    /// </summary>
    public const string SKILL_CD_SET_WATCH = "skill_cd_set_watch";
    /// <summary>
    /// 显示英雄头上的血条，主要用于第一视角
    /// </summary>
    public const string UI_SHOW_HPSIGN = "ui_show_hpsign";
    /// <summary>
    /// 显示音乐播放器的状态
    /// </summary>
    public const string UI_SHOW_SONGVOL = "ui_show_songvol";


    /// <summary>
    /// Sets the music player volume, the write counterpart to UI_SHOW_SONGVOL. These values are the
    /// keys that senders and listeners must match exactly, so changing a string breaks every
    /// subscriber still using the old text.
    /// </summary>
    public const string UI_SET_SONGVOL = "ui_set_songvol";


    /// <summary>
    /// 战场UI加载完成消息通知
    /// </summary>
    public const string UI_ONLOADED_BATTLE_UI = "ui_onloaded_battle_ui";

    /// <summary>
    /// 显示顶部提示
    /// </summary>
    public const string UI_TIP_ON_BATTLE = "ui_tip_on_battle";


    /// <summary>
    /// 击中伤害冒头显示
    /// </summary>
    public const string UI_SHOW_HIT_INFO = "ui_show_hit_info";

    /// <summary>
    /// 更新xml lod英雄模型加载进度
    /// </summary>
    public const string UI_HERO_MODE_LOADING = "ui_hero_mode_loading";

    /// <summary>
    /// 更新xml lod英雄模型加载显示
    /// </summary>
    public const string UI_HERO_MODE_SHOW = "ui_hero_mode_show";

    /// <summary>
    /// 显示新手指导的下一个指导进度
    /// </summary>
    public const string GUIDE_FINSH = "guide_finish";

    /// <summary>
    /// 切换英雄的广播
    /// </summary>
    public const string UI_HERO_BROADCAST = "ui_hero_broadcast";


    /// <summary>
    /// 显示facebook好友关系提示
    /// </summary>
    public const string UI_SHOW_FB_FRIENDS = "ui_show_fb_friends";

    /// <summary>
    /// 进入堡垒区域
    /// </summary>
    public const string BATTLE_TRIGGER_IN_HOME_ZONE = "battle_trigger_in_home_zone";

    /// <summary>
    /// 进入出生区域
    /// </summary>
    public const string BATTLE_TRIGGER_IN_BORN_AREA = "battle_trigger_in_born_area";

    /// <summary>
    /// 进入战斗获取游戏配置信息
    /// </summary>
    public const string BATTLE_GET_GAME_INFO = "battle_get_game_info";
    /// <summary>
    /// 改变阵营
    /// </summary>
    public const string BATTLE_CAMP_CHANGE = "battle_camp_change";

    /// <summary>
    /// 输入ESC键
    /// </summary>
    public const string BATTLE_INPUT_ESC = "battle_input_esc";

    /// <summary>
    /// 按下战绩显示事件
    /// </summary>
    public const string BATTLE_INPUT_TAB_DOWN = "battle_input_tab_down";

    /// <summary>
    /// 释放战绩显示事件
    /// </summary>
    public const string BATTLE_INPUT_TAB_UP = "battle_input_tab_up";

    /// <summary>
    /// 屏幕移动
    /// </summary>
    public const string BATTLE_INPUT_MOVE = "battle_key_move";


    /// <summary>
    /// 鼠标挪动事件
    /// </summary>
    public const string BATTLE_INPUT_MOUSE_MOVE = "battle_mouse_move";

    /// <summary>
    /// 鼠标点击事件
    /// </summary>
    public const string BATTLE_INPUT_MOUSE_CLICK = "battle_mouse_click";

    /// <summary>
    /// 聊天输入框发送信息
    /// </summary>
    public const string BATTLE_INPUT_ENTER = "battle_input_enter";

    /// <summary>
    /// Z回退操作
    /// </summary>
    public const string BATTLE_INPUT_Z = "battle_input_z";

    /// <summary>
    /// 聊天输入框发送信息
    /// </summary>
    public const string HALL_INPUT_ENTER = "hall_input_enter";



    /// <summary>
    /// 聊天回车
    /// </summary>
    public const string CHAT_INPUT_ENTER = "chat_input_enter";

    /// <summary>
    /// 聊天Esc
    /// </summary>
    public const string CHAT_INPUT_ESC = "chat_input_esc";

    /// <summary>
    /// 聊天Tab
    /// </summary>
    public const string CHAT_INPUT_TAB = "chat_input_tab";


    /// <summary>
    /// 所有模型部位加载完成
    /// </summary>
    public const string HERO_MODEL_UNIT_LOADED = "hero_model_unit_loaded";

    /// <summary>
    /// 主角加载完成
    /// </summary>
    public const string MAIN_HERO_LOADED = "main_hero_loaded";

    /// <summary>
    /// 英雄换衣服
    /// </summary>
    public const string HERO_CHANGE = "hero_change"; 

    /// <summary>
    /// 武器模型加载完成
    /// </summary>
    public const string WEAPON_MODEL_UNIT_LOADED = "weapon_model_unit_loaded";

    #region 占点

    /// <summary>
    /// 占点变化
    /// </summary>
    public const string OCCUPY_POINT_CHANGE = "occupy_point_change";

    /// <summary>
    /// 占点准备变化
    /// </summary>
    public const string OCCUPY_TARGERT_POINT_CHANGE = "occupy_targert_point_change";

    /// <summary>
    /// 占点剩余时间改变
    /// </summary>
    public const string OCCUPY_POINT_Remain_Time_CHANGE = "occupy_point_remain_time_change";

    /// <summary>
    /// 状态变化
    /// </summary>
    public const string OCCUPY_STATE_CHANGE = "occupy_state_change";

    /// <summary>
    /// 攻击camp变化占点
    /// </summary>
    public const string OCCUPY_ATTACK_CAMP_ID = "occupy_attack_camp_id";

    /// <summary>
    /// 占点结束
    /// </summary>
    public const string OCCUPY_POINT_FINISHED = "occupy_point_finished";
    #endregion

    #region 武器

    /// <summary>
    /// 切换武器
    /// </summary>
    public const string WEAPON_SWITCH = "weapon_switch";


    /// <summary>
    /// 换子弹
    /// </summary>
    public const string WEAPON_RELOAD = "weapon_reload";


    /// <summary>
    /// 子弹数量变化
    /// </summary>
    public const string WEAPON_AMMO_CHANGE = "weapon_ammo_change";

    /// <summary>
    /// cd开始触发
    /// </summary>
    public const string WEAPON_CD_START = " weapon_cd_start";

    #endregion

    /// <summary>
    /// 主英雄生命值变化
    /// </summary>
    public const string HEROMAIN_LIFE_CHANGE = "heromain_life_change";

    /// <summary>
    /// 观看英雄生命值变化
    /// </summary>
    public const string HEROWATCH_LIFE_CHANGE = "herowatch_life_change";
    /// <summary>
    /// 主角英雄死亡
    /// </summary>
    public const string HEROMAIN_DIE = "heromain_die";
    /// <summary>
    /// 主角英雄复活
    /// </summary>
    public const string HEROMAIN_REVIVE = "heromain_revive";
    /// <summary>
    /// 英雄变身，比如毛妹变身菠萝
    /// </summary>
    public const string HEROMAIN_HEROID_UPDATE = "heromain_heroid_update";

    /// <summary>
    /// 雷恩射击
    /// </summary>
    public const string MAIN_76_FIRE = "leien_fire";

    /// <summary>
    /// 雷恩施放技能
    /// </summary>
    public const string MAIN_76_CAST_SKILL = "leien_cast_skill";
    /// <summary>
    /// 开始爬梯
    /// </summary>
    public const string HEROMAIN_BEGIN_CLIMB_WALL = "heromain_begin_climb_wall";

    /// <summary>
    /// 停止爬梯
    /// </summary>
    public const string HEROMAIN_END_CLIMB_WALL = "heromain_end_climb_wall";

    /// <summary>
    /// 其他人切换武器
    /// </summary>
    public const string HERO_OTHER_SWITCH_WEAPON = "hero_other_switch_weapon";

    /// <summary>
    /// 创建雷哈德的分身实例
    /// </summary>
    public const string HERO_REINHARDT_SERVANT_CREATE = "hero_reinhardt_servant_create";

    /// <summary>
    /// 雷哈德的分身实例释放
    /// </summary>
    public const string HERO_REINHARDT_SERVANT_RELEASE = "hero_reinhardt_servant_release";

    /// <summary>
    /// 雷哈德分身的血量变化
    /// </summary>
    public const string REINHARDT_SERVANT_LIFE_CHANGE = "reinhardt_servant_life_change";

    /// <summary>
    /// 英雄视角的切换
    /// </summary>
    public const string HERO_MAIN_SWITCH_VIEW = "hero_main_switch_view";


    /// <summary>
    /// 英雄被动能量值
    /// </summary>
    public const string HERO_MAIN_ENERGY_CHANGE = "hero_main_energy_change";


    /// <summary>
    /// 英雄主动技能能量值
    /// </summary>
    public const string HERO_MAIN_SKILL_ENERGY_CHANGE = "hero_main_skill_energy_change";

    /// <summary>
    /// 英雄buff变化
    /// </summary>
    public const string HERO_MAIN_BUFF_CHANGE = "hero_main_buff_change";

    /// <summary>
    /// 很不正常，需要技能激活锁定的屏幕效果
    /// </summary>
    public const string SKILL_76_ZHANSHUMUJING = "skill_76_zhanshumujing";

    /// <summary>
    /// 法拉最终技能激活，发出通知给UI和相机控制器，处理玩家自己特殊的状态
    /// </summary>
    public const string SKILL_PHARAH_ULTIMATESKILL = "skill_pharah_ultimateskill";

    /// <summary>
    /// 使用技能，通知外围需处理技能数据UI等
    /// </summary>
    public const string SKILL_USE_KEYCODE = "skill_use_keycode";

    /// <summary>
    /// 铃音头上剑的特效起始偏移量发生变化
    /// </summary>
    public const string SKILL_CHANGE_LINGYIN_SINGSIGN = "SkillChangeLingyinSongSign";

    /// <summary>
    /// 取消释放技能
    /// </summary>
    public const string SKILL_CANCEL_BTN_CLICK = "skill_cancel_btn_click";

    /// <summary>
    /// 显示取消按钮
    /// </summary>
    public const string SKILL_SHOW_CANCEL_BTN = "skill_show_cancel_btn";

    /// <summary>
    /// 添加buff更新引导面板
    /// </summary>
    public const string GUIDE_ADDBUFF_EVENT = "guide_addbuff_event";

    /// <summary>
    /// 技能概要信息数据
    /// </summary>
    public const string SKILL_HEROMAIN_USESKILL = "skill_heromain_useskill";


    #region 战场相关事件 ======

    /// <summary>
    /// OW游戏阶段变化
    /// </summary>
    public const string OW_GAMESTATE_CHANGE = "ow_gamestate_change";


    /// <summary>
    /// AD游戏阶段变化
    /// </summary>
    public const string AD_GAMESTATE_CHANGE = "ad_gamestate_change";

    /// <summary>
    /// OW分数变化消息
    /// </summary>
    public const string OW_GAME_SCORE_CHANGE = "ow_game_score_change";

    /// <summary>
    /// OW玩家加入
    /// </summary>
    public const string OW_PLAYER_JOIN = "ow_player_join";

    /// <summary>
    /// OW玩家离开
    /// </summary>
    public const string OW_PLAYER_LEAVE = "ow_player_leave";

    /// <summary>
    /// 战局状态
    /// </summary>
    public const string GAME_MATCH_STATE = "game_match_state";

    /// <summary>
    /// 游戏消息
    /// </summary>
    public const string GAME_NEW_MESSAGE = "game_new_message";

    /// <summary>
    /// 游戏tips消息
    /// </summary>
    public const string GAME_TIP_MESSAGE = "game_tip_message";

    /// <summary>
    /// UI收到聊天消息显隐
    /// </summary>
    public const string UI_CHATVIEW_ACTIVE = "ui_chatview_active";

    /// <summary>
    /// 私聊
    /// </summary>
    public const string CHATVIEW_PRIVATE = "chatview_private";

    /// <summary>
    /// 英雄被击中显示护盾特效
    /// </summary>
    public const string HERO_BE_HIT = "hero_be_hit";

    /// <summary>
    /// 分身被击中显示护盾特效
    /// </summary>
    public const string SERVANT_BE_HIT = "servant_be_hit";

    /// <summary>
    /// 入侵者获得坐标
    /// </summary>
    public const string SKILL_76_GET_TARGET_POS = "skill_76_get_target_pos";

    /// <summary>
    /// 范围内有没有英雄
    /// </summary>
    public const string SKILL_76_CAN_HIT_TARGET_POS = "skill_76_can_hit_target_pos";

    /// <summary>
    /// 新手引导
    /// </summary>
    public const string GUIDE_BATTLE_SHOW = "guide_battle_show";

    /// <summary>
    /// 对方数据改变
    /// </summary>
    public const string UI_RELATION_DATA_CHANGE = "ui_relation_data_change";

    /// <summary>
    /// 推荐
    /// </summary>
    public const string UI_RELATION_RCMND_CHANGE = "ui_relation_rcmnd_change";

    /// <summary>
    /// 申请
    /// </summary>
    public const string UI_RELATION_APPLY_CHANGE = "ui_relation_apply_change";

    /// <summary>
    /// 黑名单
    /// </summary>
    public const string UI_RELATION_BLACK_CHANGE = "ui_relation_black_change";

    /// <summary>
    /// 好友
    /// </summary>
    public const string UI_RELATION_FRIEND_CHANGE = "ui_relation_friend_change";

    /// <summary>
    /// 仙师收到进度礼包 任务完成或仙徒毕业
    /// </summary>
    public const string UI_RELATION_MASTER_GIFT_CHANGE = "ui_relation_master_gift_change";

    /// <summary>
    /// 显示准心与成就提示
    /// </summary>
    public const string UI_SHOW_CROSSHAIRS = "ui_show_crosshairs";

    /// <summary>
    /// 显示技能特效
    /// </summary>
    public const string UI_SHOW_SKILL_EFFECT = "ui_show_skill_effect";

    /// <summary>
    /// 引导开始指导
    /// </summary>
    public const string GUIDE_DO_GUIDE = "guide_do_guide";

    /// <summary>
    /// 接收战斗内command
    /// </summary>
    public const string GAME_NEW_COMMAND_MESSAGE = "game_new_command_message";

    /// <summary>
    /// UI_SHOW_JOYBACK
    /// </summary>
    public const string UI_SHOW_JOYBACK = "ui_show_joyback";

    /// <summary>
    /// UI_SHOW_RAISE
    /// </summary>
    public const string UI_SHOW_RAISE = "ui_show_raise";

    /// <summary>
    /// SCENECAMERA_CONTROLLER_SWITCH_MODE
    /// </summary>
    public const string SCENECAMERA_CONTROLLER_SWITCH_MODE = "scenecamera_controller_switch_mode";

    /// <summary>
    /// GAME_SCENE_CLOSE
    /// </summary>
    public const string GAME_SCENE_CLOSE = "game_scene_close";

    /// <summary>
    /// BUFF_SHOW_HP_UI
    /// </summary>
    public const string BUFF_SHOW_HP_UI = "buff_show_hp_ui";

    /// <summary>
    /// 切换下一个玩家，回放里面用
    /// </summary>
    public const string PlAYER_SWITCH_NEXT_WATCH = "player_switch_next_player";

    /// <summary>
    /// 切换上一个玩家，回放里面用
    /// </summary>
    public const string PlAYER_SWITCH_PRE_WATCH = "player_switch_pre_player";

    /// <summary>
    /// 玩家信息更新队伍阵营信息
    /// </summary>
    public const string PLAYER_CAMP_UPDATE = "player_camp_update";

    /// <summary>
    /// 无可用的玩家进行观赛
    /// </summary>
    public const string PLAYER_NO_PLAYER_CAN_WATCH = "player_no_player_can_watch";

    /// <summary>
    /// 观赛视角切换
    /// </summary>
    public const string WATCH_SWITCH_NEXT_VIEW = "watch_switch_next_view";

    /// <summary>
    /// 切换玩家角色的模型材质
    /// </summary>
    public const string WATCH_CHANGE_ROLE = "watch_change_role";

    /// <summary>
    /// 观赛视角切换为自由视角
    /// </summary>
    public const string WATCH_SWITCH_TO_FREE_VIEW = "watch_switch_to_free_view";

    /// <summary>
    /// 广告牌移动
    /// </summary>
    public const string CAR_MOVE_POSITION = "car_move_position";


    /// <summary>
    /// 在广告牌内
    /// </summary>
    public const string IN_CAR_TRIGGER = "in_car_trigger";

    /// <summary>
    /// 观赛视角切换为回到该英雄视角
    /// </summary>
    public const string WATCH_SWITCH_TO_HERO = "watch_switch_to_hero";
    /// <summary>
    /// endlessbattle英雄复活
    /// </summary>
    public const string HERO_REVIVE = "hero_revive";

    /// <summary>
    /// 英雄复活天使下落完成，等待开始
    /// </summary>
    public const string HERO_ANGEL_FLY_DONE = "hero_angel_fly_done";

    #endregion
}
