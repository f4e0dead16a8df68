/*
 * Collects shared constants under Cross: the names of player state parameters and states, two
 * guide ids, and welfare and notification keys. PlayerStateConst also builds an action tag from a
 * player's facing and velocity. The tag joins the Dead name, a direction and a movement suffix.
 */
namespace Cross
{
    /// <summary>
    /// Holds string constants for player state parameters and states, integer turn constants, and
    /// the tag builder GetPlayerTag.
    /// </summary>
    public class PlayerStateConst
    {
        //移动状态
        public const string StandWalk = "dirForwardBack";
        public const string LeftWalk = "dirLeftRight";
        //射击对应camera的x,y
        public const string AimAngleX = "pitchAngle";
        public const string FireAngleX = "fireAngleX";
        public const string FireAngleY = "fireAngleY";

        public const string HorizAngle = "horizAngle";
        public const string WleapShootSpeed = "moveSpeedPro";
        public const string MoveState = "move";
        public const string FireState = "fire";
        public const string JumpState = "jump";
        public const string TurnLeftState = "turnLeft";
        public const string TurnRightState = "turnRight";
        public const string StopAttackState = "stopAttack";	
        public const string BreakSkillState = "breakSkill";

        public const int MAX_TURNX	 = 2;
        public const int MAX_TURNY	 = 3;
        public const int MAX_TURNZ	 = 4;
        public const string Stand    = "stand";
        public const string Crouch   = "crouch";
        /// <summary>
        /// Same text as JumpState, so the two constants compare equal.
        /// </summary>
        public const string Jump     = "jump";
        public const string Idle     = "idle";
        public const string Climb    = "climb";
        public const string Dart_Jump2 = "dart_jump2";
        public const string JumpStart = "jumpStart";
        public const string JumpEnd = "jumpEnd";
        public const string JumpHuanchong = "jumpHuanchong";
        public const string Fly     = "fly";		
        public const string Behit   = "behit";
        public const string Ultimate  = "ultimate";
        public const string Ultimate2  = "ultimate2";
        public const string HitBack    = "hitBack";
        public const string Dead       = "dead";
        public const string Sword = "sword";
        public const string ReflectSkill = "reflectSkill";
        public const string GenjiDragon = "genjidragon";
        public const string Storm       = "storm";
        public const string Poweron     = "poweron";

        public const string Fix     = "fix";
        public const string BeHook  = "behook";
        public const string Pistol = "pistol";
        public const string Aim = "aim";

        /// <summary>
        /// Builds the tag as Dead + direction + suffix, e.g. "deadBack1"; eulers is used as a
        /// direction vector and compared with the horizontal part of velocity minus forward.
        /// </summary>
        public static string GetPlayerTag(UnityEngine.Vector3 eulers, UnityEngine.Vector3 forward, UnityEngine.Vector3 velocity, bool isJump, bool isFly)
        {
            UnityEngine.Vector3 vel = velocity - forward;
            vel.y = 0;
            vel.Normalize();
            float angle = UnityEngine.Vector3.Angle(eulers, vel);
            string prefix;
            string suffix = "1";
            // Starts from the Dead text "dead", so every tag this method returns begins with it,
            // whatever the direction or the flags.
            string action = PlayerStateConst.Dead;
            // An angle from 0 to 45 gives Back and from 135 to 180 gives Forward; angles between
            // pick Left when the cross product's y is positive and Right otherwise, including
            // exactly 0.
            if (angle <= 45)
            {
                prefix = "Back";
            }
            else if (angle >= 135)
            {
                prefix = "Forward";
            }
            else if (UnityEngine.Vector3.Cross(eulers, vel).y > 0)
            {
                prefix = "Left";
            }
            else
            {
                prefix = "Right";
            }

            // Jump takes precedence over fly, so both true gives suffix 2; neither gives the
            // default 1.
            if (isJump)
            {
                suffix = "2";
            }
            else if (isFly)
            {
                suffix = "3";
            }

            // E.g. an angle of 150 with isJump false and isFly true gives "deadForward3".
            action += prefix;
            action += suffix;
            return action;
        }

    }
    public class GuideConst
    {
        public const int ID_STARTGAME = 1005;
        public const int ID_WEAPONBUY = 1104;
    }

    /// <summary>
    /// Internal string keys for welfare, social, mail, task and notification entries; every value
    /// equals its member name except the first three.
    /// </summary>
    internal class WelfareConst
    {
        /// <summary>
        /// These three values add a Reward ending to the member name, e.g. WelfareLevel holds
        /// "WelfareLevelReward".
        /// </summary>
        public const string WelfareLevel = "WelfareLevelReward";
        public const string WelfareOnline = "WelfareOnlineReward";
        public const string WelfareSign = "WelfareSignReward";

        public const string FriendApply = "FriendApply";
        public const string MasterApply = "MasterApply";
		public const string MasterTask = "MasterTask";
        public const string CorpsApply = "CorpsApply";
        public const string LegionApply = "LegionApply";
        public const string StudentApply = "StudentApply";
        public const string MasterGift = "MasterGift";
        public const string MasterGrade = "MasterGrade";
        public const string ApprenticeGift = "ApprenticeGift";
        public const string StrengthenUpgrade = "StrengthenUpgrade";
        public const string StrengthenTrain = "StrengthenTrain";
        public const string StrengthenAwaken = "StrengthenAwaken";
        public const string CorpsTaskReward = "CorpsTaskReward";
        public const string CorpsGuardRunning = "CorpsGuardRunning";
        public const string MallSPNotice = "MallSPNotice";    // 商城闪购
        public const string UnreadMail = "UnreadMail";  // 未读邮件
        public const string LotteryFree = "LotteryFree";    // 免费抽卡
        public const string SevenDayReward = "SevenDayReward";  // 七日奖励
        public const string NewHandTask = "NewHandTask";    // 新手任务
        public const string ChatOfflineMsg = "ChatOfflineMsg";//聊天
        public const string HeroCardReward = "HeroCardReward";  // 集将卡
        public const string Investment1 = "Investment1";  // 投资计划
        public const string Investment2 = "Investment2";  // 投资计划
        public const string Investment3 = "Investment3";  // 投资计划
        public const string WelfareLeijiReward = "WelfareLeijiReward"; //累计登入
        public const string HallChatCorps = "HallChatCorps";  // 大厅聊天
        public const string HallChatLegion = "HallChatLegion";  // 大厅聊天
        public const string HallChatFriend = "HallChatFriend";  // 大厅聊天
        public const string HallChatPrivate = "HallChatPrivate";  // 大厅聊天
        /// <summary>
        /// Its text differs from Investment1 to Investment3, so it is a separate key from those
        /// three.
        /// </summary>
        public const string Investment = "Investment";
        public const string NewRelation = "NewRelation";//新好友
        public const string NewChips = "NewChips";  // 新的切片
        public const string MissionNormal = "MissionNormal";  // 主线任务
        public const string MissionEvents = "MissionEvents";  // 活动任务
        public const string DailyTask = "DailyTask";  // 每日任务
        public const string GrowTask = "GrowTask";  // 成长任务
        public const string Quiz = "Quiz";   // 问卷
        public const string ActivityEvent = "ActivityEvent";
        public const string RuneLotteryForFree = "RuneLotteryForFree";   // 符文抽取免费次数
        public const string TrainBubble = "TrainBubble";   // 强化头冒
        public const string NewerActBubble = "NewerActBubble";   // 新手活动头冒
        public const string NormalActBubble = "NormalActBubble";   // 正常活动头冒
        public const string FriendMailUnRead = "FriendMailUnRead";   // 新好友私信头冒
        public const string SystemMailUnRead = "SystemMailUnRead";   // 新系统小广播头冒
        public const string CloseFriendApply = "CloseFriendApply";   // 新系亲密好友申请
        public const string BindAccount = "BindAccount";
        public const string Comment = "Comment";
    }
}
