/*
 * Reads keyboard, mouse and on-screen stick input every frame and reports it through optional
 * callbacks, keeping the latest normalized move direction for polling through moveDir. Update
 * refreshes sensitivity and stops early while the raise panel is open. It then builds a direction
 * from the axes or the battle panel stick and boosts the sideways part briefly after a left-right
 * reversal. Next it fires move start and stop on changes, and finally handles jump, crouch, mouse
 * look and buttons 0 and 1. Any callback may be left null, since each one is checked before it is
 * called.
 */
using System;
using UnityEngine;

using 졶;

namespace 졟 {
   /**
    * 监听用户按键输入
    */
   class KeyboardListener : IManager {

      public System.Action onJump;
      public System.Action onStopCrounch;
      public System.Action onCrounch;
      public System.Action<bool> onMove;
      public System.Action<float, float> onLook;
      public System.Action<int, bool> onMouseBtn;

      private bool m_isMoving;
      private Vector3 m_lastMoveDir = new Vector3();
      private float mMouseSensitivityX = 2.5f;
      private float mMouseSensitivityY = 2.5f;
      /// <summary>
      /// Sideways weight: it is set to 3 on a left-right reversal and brought back down to 1 over
      /// time.
      /// </summary>
      private float turnTime = 1.0f;

      public KeyboardListener()
      {
         mMouseSensitivityX     = SGlobalConfig.gameSetting.DefaultMouseSensitivityX;
               
         mMouseSensitivityY    = SGlobalConfig.gameSetting.DefaultMouseSensitivityY;
      }
      /**
       * 更新操作
       */
      public void Update() {
         if (mMouseSensitivityX != SGlobalConfig.gameSetting.DefaultMouseSensitivityX)
         {
            mMouseSensitivityX = SGlobalConfig.gameSetting.DefaultMouseSensitivityX;
         }
         if (mMouseSensitivityY != SGlobalConfig.gameSetting.DefaultMouseSensitivityY)
         {
            mMouseSensitivityY = SGlobalConfig.gameSetting.DefaultMouseSensitivityY;
         }
         PanelRaise panelRaise = UIManager.GetPanel<PanelRaise>();
         if (panelRaise != null)
         {
            if (panelRaise.IsOpen())
               return;
         }

         m_isMoving = ifTouch();
         float x = Input.GetAxisRaw("Horizontal");
         float z = Input.GetAxisRaw("Vertical");

         /*
          * 当以A方向开始,按住D时候人物一个反方向的旋转
          * 当以D方向开始,按住A时候人物一个反方向的旋转
          */
         Vector3 isMovingDir = Vector3.forward * z + Vector3.right * x;
         // Keyboard axes take priority; only when both are zero is the on-screen stick direction
         // used, and only if the battle panel is open.
         if (z == 0 && x == 0)
         {
            if (UIManager.IsOpen<PanelSBattle>())
            {
               isMovingDir = UIManager.GetPanel<PanelSBattle>().GetDir();
            }
         }

         // A reversal is any change of x from not-right to right or from not-left to left,
         // including a start from zero; for example, last x -0.7 and current x 0.5.
         if ((m_lastMoveDir.x <= 0 && isMovingDir.x > 0) || (m_lastMoveDir.x >= 0 && isMovingDir.x < 0))
         {
            turnTime = 3.0f;
         }
         if (x != 0)
         {
            // Decays at 15 per second down to 1, so the boost lasts about 2/15 of a second; at 60
            // frames per second it drops by 0.25 per frame. It decays only while a keyboard x axis
            // is held.
            turnTime += -15.0f * Time.smoothDeltaTime;
            if (turnTime < 1)
               turnTime = 1;
            // Weighting x before normalizing turns the direction further sideways. For example,
            // (1,0,1) with turnTime 3 becomes (3,0,1), which normalizes to about (0.95,0,0.32).
            isMovingDir.x = isMovingDir.x * turnTime;
         }

         isMovingDir.Normalize();
         // Start and stop are reported only on changes between zero and non-zero, so holding a key
         // sends onMove(true) once.
         if (isMovingDir == Vector3.zero && m_lastMoveDir != Vector3.zero)
         {
            if (onMove != null)
            {
               onMove(false);
            }
         }
         else if (m_lastMoveDir == Vector3.zero && isMovingDir != Vector3.zero)
         {
            if (onMove != null)
            {
               onMove(true);
            }
         }

         // Stored after the comparisons so the next frame compares against this one; this is the
         // value moveDir returns.
         m_lastMoveDir = isMovingDir;

         if (InputController.GetKeyDown(SGameSetting.KeyCode_Jump))
         {
            OnJump();
         }
         // Crouch key down and key up share one branch, so if both happen in the same frame only
         // the down callback runs.
         if (InputController.GetKeyDown(SGameSetting.KeyCode_Crouch))
         {      // 蹲下

            OnCrounch();
         }
         else if (InputController.GetKeyUp(SGameSetting.KeyCode_Crouch))
         {  // 站立

            OnStopCrounch();
         }

         float deltaX = Input.GetAxis("Mouse X");
         float deltaY = Input.GetAxis("Mouse Y");

         // Look deltas are dropped while any touch is active; otherwise they are scaled by the
         // current sensitivity.
         if (deltaX != 0 || deltaY != 0)
         {
            if (!ifTouch())
            {        // 当不是触摸状态时生效
               deltaX *= (mMouseSensitivityX);
               deltaY *= (mMouseSensitivityY);
               OnLook(deltaX, deltaY);
            }
         }

         // Only buttons 0 and 1 are polled, and a press takes priority over a release in the same
         // frame.
         for (int i = 0; i <= 1; ++i)
         {
            if (InputController.GetMouseButtonDown(i))
            {
               OnMouseBtn(i, true);
            }
            else if (InputController.GetMouseButtonUp(i))
            {
               OnMouseBtn(i, false);
            }
         }
      }

      public void Reset()
      {
      }

      public void Release()
      {
      }

      private bool ifTouch()
      {
         // In the editor, a battle panel with a touch list decides on its own, counting any touch
         // that is not cancelled; in every other case, the device touch count is used.
         if (UnityEngine.Application.isEditor)
         {
            PanelSBattle panelSBattle = UIManager.GetPanel<PanelSBattle>();
            if (panelSBattle != null)
            {
               if (panelSBattle.GetTouchs() != null)
               {
                  var touchList = panelSBattle.GetTouchs();
                  for (int i = 0, max = touchList.Count; i < max; i++)
                  {
                     MyTouch touch = touchList[i];
                     if (touch.phase != TouchPhase.Canceled)
                     {
                        return true;
                     }
                  }
                  return false;
               }
            }
         }
         return Input.touchCount > 0;
      }
      private void OnMouseBtn(int mouse, bool isDown)
      {
         if (onMouseBtn != null)
         {
            onMouseBtn(mouse, isDown);
         }
      }

      private void OnMove(bool val)
      {
         if (onMove != null)
         {
            onMove(val);
         }
      }

      private void OnLook(float deltaX, float deltaY)
      {
         if (onLook != null)
         {
            onLook(deltaX, deltaY);
         }
      }

      private void OnJump()
      {
         if (onJump != null)
         {
            onJump();
         }
      }

      private void OnCrounch()
      {
         if (onCrounch != null)
         {
            onCrounch();
         }
      }

      private void OnStopCrounch()
      {
         if (onStopCrounch != null)
         {
            onStopCrounch();
         }
      }
      /**
       * 获取移动方向
       */
      public Vector3 moveDir { get { return m_lastMoveDir; } }
   }
}
