/*
 * Holds the clip names and paths the audio code plays, plus a check that decides whether the
 * life-recovery sound may play. Bare names suit methods that add their own folder, while the _PATH
 * and folder-qualified names carry part of the path themselves. The recovery check reads a list of
 * buff ids from the misc config once and compares it with the hero's buffs on each call. SoundSlot
 * only defines six numbered slot constants.
 */
using System;
using UnityEngine;
using GameAudio;

namespace GameAudio
{
    /// <summary>
    /// How the prefixes combine: PlayFightUISound with BACK_BTN_CLICK loads
    /// SoundFx/fps1/2D/backBtnClick, and PlayUISound with BACK_BTN_CLICK_PATH loads the same path,
    /// since PlayUISound only prepends SoundFx/.
    /// </summary>
    class SoundNames
    {
        public const string LOGIN_BGM = "login_bgm";

        public const string MAIN_SCENE1 = "MainScene1";

        public const string MAIN_SCENE = "MainScene";

        public const string VOICE_11 = "voice_11";

        public const string BAOTOU = "baotou";

        public const string GENERAL_HIT_1 = "tongyongshouji_1";

        /// <summary>
        /// Folder-qualified names; given to PlayUISound they resolve under
        /// SoundFx/background/system/.
        /// </summary>
        public const string HP_BAG = "background/system/hpbag";

        public const string RECOVER_LIFE_END = "background/system/recove_life_end";

        public const string OCCUPY_LOADING = "OccupyLoading";

        public const string OCCUPY_COMPLETE = "OccupyComplete";

        public const string OVER_TIME = "OverTime";

        public const string OVER_TIME_SPEECH = "systemSpeed/OverTimeSpeech";

        public const string JUMP = "jump";

        public const string WIN_SPEECH = "WinSpeech";

        public const string FAIL_SPEECH = "FailSpeech";

        public const string BEGIN_ATTACK = "beginAttack";

        public const string SUSPENSION_SOUND = "suspensionSound";

        public const string WEAK_CHOOSE = "WeakChoose";

        public const string BACK_BTN_CLICK_PATH = "fps1/2D/backBtnClick";

        public const string LOTTERY_GET_NB_WEAPON_PATH = "fps1/2D/lotteryGetNbWeapon";

        public const string KILL_WORD = "background/system/killword";

        public const string BEST_OF_GAME = "bestofgame";

        /// <summary>
        /// BTN_CLICK_PATH and COMMON_BTN_CLICK_PATH hold the same string, so both resolve to one
        /// path and one cache entry.
        /// </summary>
        public const string BTN_CLICK_PATH = "fps1/2D/btnClick";

        public const string RAISE_BG = "RaiseBg";

        public const string VOICE_4_PATH = "fps1/2D/voice_4";

        public const string VOICE_8_PATH = "fps1/2D/voice_8";

        public const string ACTIVITY_BTN_CLICK = "activityBtnClick";

        public const string AWARD = "award";

        public const string BACK_BTN_CLICK = "backBtnClick";

        public const string BATTLE_REWARD = "battleReward";

        public const string DOUBLE_REWARD = "doubleReward";

        public const string BATTLE_END = "battleEnd";

        public const string BATTLE_START = "battleStart";

        public const string WEAPON_LEVELUP = "weaponLevelup";

        public const string WEAPON_UPGRADE = "weaponUpgrade";

        public const string COMMON_BTN_CLICK_PATH = "fps1/2D/btnClick";

        public const string SELECT_MALL_ITEM = "selectMallItem";

        public const string HEAD_SHOT = "headShot";

        public const string RELOADING = "reloading";

        public const string FIRE_IN_THE_HOLE = "fireInTheHole";

        public const string KILL_ICON = "killIcon";

        public const string LOTTERY_GET_NB_WEAPON = "lotteryGetNbWeapon";

        public const string ACTIVITY_BTN_CLICK_PATH = "fps1/2D/activityBtnClick";

        public const string STRENGTHEN_APPRAISE = "strengthenAppraise";

        public const string STRENGTHEN_WAKEUP_SUCCESS = "strengthenWakeUpSuccess";

        public const string STRENGTHEN_WAKEUP_FAIL = "strengthenWakeUpFail";

        public const string EQUIP_BOX_OPEN = "equipBoxOpen";

        public const string LEVEL_UP = "levelUp";

        public const string GET_DROP_ITEM = "getDropItem";

        public const string HIDE_LOCK_UNLOCK = "hideLockUnlock";

        public const string HIDE_ROLLING = "hideRolling";

        public const string HIDE_FOUND = "hideFound";

        public const string CONVERT = "convert";

        public const string VOICE_BEGIN_COUNTDOWN = "voiceBeginCountdown";

        public const string VOICE_START = "voiceStart";

        public const string VICTORY = "victory";

        public const string DEFEAT = "defeat";

        public const string ZOMBIE_BOSS = "Zombie_Boss";

        public const string EARLY_WARNING = "yujing";

        public const string OPEN_LOTTERY = "openLottery";

        public const string OPEN_MALL = "openMall";

        public const string TURN_CARD = "turnCard";

        public const string WASH_CARD = "washCard";

        public const string FINAL_MOMENT = "finalMoment";

        public const string BIO_USE_SKILL = "bioUseSkill";

        public const string HUMAN_BECOME_BIO = "humenBecomeBio";

        public const string BIO_MOTHER_SHOW = "bioMotherShow";

        /// <summary>
        /// Paths into a per-hero folder; through the public PlayOneShot's fps1/ root this becomes
        /// fps1/hero/widow/widow_close.
        /// </summary>
        public const string WIDOW_CLOSE = "hero/widow/widow_close";

        public const string WIDOW_OPEN = "hero/widow/widow_open";

        public const string WIDOW_E_CHUSHOU = "hero/widow/widow_e_chushou";

        public const string WIDOW_SNIPER_TO_PISTOL = "hero/widow/widow_juji_shouqiang";

        public const string WIDOW_PISTOL_TO_SNIPER = "hero/widow/widow_shouqiang_juji";

        /// <summary>
        /// Buff ids that suppress the life-recovery sound, parsed on first use and then kept, so
        /// later config changes are not seen.
        /// </summary>
        private static int[] m_NoRecoverLifeSoundBuffIds;

        /// <summary>
        /// False when there is no hero or the hero has any listed buff; true otherwise.
        /// </summary>
        public static bool CanPlayRecoverLifeSound()
        {
            if (HeroMain.singleton == null)
            {
                return false;
            }
            if (m_NoRecoverLifeSoundBuffIds == null)
            {
                string value = ConfigMisc.GetValue("not_play_recovelife_buff_id");
                // The value is a ';'-separated list of integers, so "12;40" gives ids 12 and 40;
                // int.Parse throws on any piece that is not an integer.
                string[] array = value.Split(';');
                m_NoRecoverLifeSoundBuffIds = new int[array.Length];
                for (int i = 0; i < array.Length; i++)
                {
                    m_NoRecoverLifeSoundBuffIds[i] = int.Parse(array[i]);
                }
            }
            for (int j = 0; j < m_NoRecoverLifeSoundBuffIds.Length; j++)
            {
                if (HeroMain.singleton.HasBuff(m_NoRecoverLifeSoundBuffIds[j]))
                {
                    return false;
                }
            }
            return true;
        }
    }

    /// <summary>
    /// Six integer slot ids, SLOT_0 through SLOT_5, each equal to its suffix.
    /// </summary>
    class SoundSlot
    {
        public const int SLOT_0 = 0;

        public const int SLOT_1 = 1;

        public const int SLOT_2 = 2;

        public const int SLOT_3 = 3;

        public const int SLOT_4 = 4;

        public const int SLOT_5 = 5;
    }
}
