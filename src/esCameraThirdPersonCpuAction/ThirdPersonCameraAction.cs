/*
 * Tracks a timed camera-transfer phase for death following. Switch-to-partner and first-person
 * events store the config id and cancel any running transfer. While m_isTranslate is true, Update
 * adds frame time to m_watchRadioTime, and when it reaches the configured follow-killer time it
 * ends the phase and clears the boss-watch flag. The constructor registers two listeners, and
 * Release must be called to remove them.
 */
using UnityEngine;

namespace esCameraThirdPersonCpuAction
{
    /// <summary>
    /// 玩家控制
    /// </summary>
    public class ThirdPersonCameraAction
    {
        private TranslateState m_translate;
       

       
        //死亡跟随
        private bool m_isTranslate;//是否需要转移视角
        private Vector3 m_materialPos;//正常朝向
        private Vector3 euler;//需要转移的朝向
        private Vector3 m_translatePos;
        private bool m_isDeadCamera;
        private bool m_isFirstPersonView;
        private int m_cfgId; //大于0需要死亡转换视角，当死亡的角色为本机角色时候，计时；
        private bool m_isWatchNpcBoss;
        /// <summary>
        /// A value of -1 marks an idle timer; each reset and cancel puts it back to -1.
        /// </summary>
        private float m_watchRadioTime = -1f;
        public ThirdPersonCameraAction(bool deadPlayer = true)
        {
            Init(deadPlayer);
        }

        private void Init(bool deadPlayer)
        {
            
            GameDispatcher.AddEventListener<int>("game_switch_camera_to_partner", OnSwitchCamera);
            GameDispatcher.AddEventListener<bool>("game_switch_camera_change_first_person_view", OnFirstPersonView);
        }

        public void Release()
        {
            GameDispatcher.RemoveEventListener<int>("game_switch_camera_to_partner", OnSwitchCamera);
            GameDispatcher.RemoveEventListener<bool>("game_switch_camera_change_first_person_view", OnFirstPersonView);
        }

        public void OnReset()
        {
            m_isTranslate = false;
            m_watchRadioTime = -1f;
        }

        private void OnSwitchCamera(int cfgId)
        {
            m_cfgId = cfgId;
            m_isTranslate = false;
            m_watchRadioTime = -1f;
        }

        private void OnFirstPersonView(bool value)
        {
            m_isFirstPersonView = value;
            // Reapplies the stored config id, which cancels the transfer phase just as a partner
            // switch does.
            OnSwitchCamera(m_cfgId);
        }

        public void Update()
        {
            if (m_isTranslate == false) return;
            m_watchRadioTime += Time.deltaTime;
            if (m_watchRadioTime >= SGlobalConfig.gameSetting.WatchDeadCameraFollowKillerTime)
            {
                m_watchRadioTime = -1f;
                m_isTranslate = false;
                m_isWatchNpcBoss = false;
            }
        }
    }
}
