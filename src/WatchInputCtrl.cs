/*
 * Routes spectator look input either to the camera or to the free spectator. The constructor
 * registers a WatchInputReceiver in a private manager and sends its mouse moves to OnMouseMove.
 * Release drops the manager, and after that Update does nothing. Mouse moves reach the current
 * camera mode only when it is of type 졟젱 and the cursor is locked or touch is in use.
 */
using UnityEngine;
using 졟;

public class WatchInputCtrl
{
   private WatchInputReceiver m_receiver;
   private InterfaceManager m_im;
   private WatchManager wm;

   public WatchInputCtrl(WatchManager watchMgr)
   {
      wm = watchMgr;
      m_im = new InterfaceManager();

      m_receiver = new WatchInputReceiver();
      m_receiver.onMouseMove = OnMouseMove;
      m_im.Register(m_receiver);
   }

   public void Release()
   {
      m_im.Release();
      m_im = null;
   }

   public void Update()
   {
      if (m_im != null)
      {
         m_im.Update();
      }
   }

   private void OnMouseMove(float deltaX, float deltaY)
   {
      if (sceneCameraMode != null && sceneCameraMode is 졟젱)
      {
         if (Cursor.lockState == CursorLockMode.Locked || UIManager.isTouch)
         {
            sceneCameraMode.졶(deltaX, deltaY);
         }
      }
   }

   public void TouchLookRotate(float pitch, float yaw)
   {
      // In free mode, touch look goes to the free spectator's controller; otherwise yaw and
      // negated pitch are passed on as mouse deltas.
      if (wm.isFree)
      {
         wm.freeSpectator.modelUnitCtrl.TouchLookRotate(pitch, yaw);
      }
      else
      {
         OnMouseMove(yaw, -pitch);
      }
   }
   private void OnMouseClick(int mouse, bool isDown)
   {
      /*
       * 0左键 1右键 2中键
       */
      if (sceneCameraMode != null)
      {
         // Acts on presses only: the left button (0) switches to the next player, and any other
         // button to the previous one.
         if (isDown)
         {
            if (mouse == 0)
            {
               GameDispatcher.Dispatch("player_switch_next_player");
            }
            else
            {
               GameDispatcher.Dispatch("player_switch_pre_player");
            }
         }
      }
   }

   public 졟.졟젭 sceneCameraMode { get { return this.wm.sceneCameraMode; } }
}
