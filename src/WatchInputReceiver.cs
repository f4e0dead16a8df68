/*
 * Polls mouse input every frame and reports it through two callbacks. Update first picks up any
 * changed sensitivity from the game settings, then does nothing while the raise panel is open.
 * Otherwise, mouse deltas scaled by sensitivity go to onMouseMove unless a touch is active.
 * Presses and releases of buttons 0 and 1 go to onMouseClick.
 */
using UnityEngine;

public class WatchInputReceiver : IManager
{
   public System.Action<float, float> onMouseMove;
   public System.Action<int, bool> onMouseClick;

   float mMouseSensitivityX = 2.5f;
   float mMouseSensitivityY = 2.5f;

   public WatchInputReceiver()
   {
      mMouseSensitivityX = SGlobalConfig.gameSetting.DefaultMouseSensitivityX;

      mMouseSensitivityY = SGlobalConfig.gameSetting.DefaultMouseSensitivityY;
   }

   public void Release() { }

   public void Reset() { }

   public void Update()
   {
      // Sensitivity is read again every frame, so a settings change takes effect without
      // rebuilding the receiver.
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

      float deltaX = Input.GetAxis("Mouse X");
      float deltaY = Input.GetAxis("Mouse Y");

      // Zero deltas send no callback. For example, a raw delta of 0.4 with sensitivity 2.5 is
      // reported as 1.0.
      if (deltaX != 0 || deltaY != 0)
      {
         if (!ifTouch())
         {        // 当不是触摸状态时生效
            deltaX *= mMouseSensitivityX;
            deltaY *= mMouseSensitivityY;
            OnMouseMove(deltaX, deltaY);
         }
      }

      // Only buttons 0 and 1 are polled, and a press takes priority over a release in the same
      // frame.
      for (int i = 0; i <= 1; ++i)
      {
         if (Input.GetMouseButtonDown(i))
         {
            DetectMouseDown(i, true);
         }
         else if (Input.GetMouseButtonUp(i))
         {
            DetectMouseDown(i, false);
         }
      }
   }

   private bool ifTouch()
   {
      // In the editor, a battle panel with a touch list decides on its own: any touch that is not
      // cancelled counts, and an empty list means no touch. In every other case, the device touch
      // count is used.
      if (Application.isEditor)
      {
         PanelSBattle panelSBattle = UIManager.GetPanel<PanelSBattle>();
         if (panelSBattle != null)
         {
            if (panelSBattle.GetTouchs() != null)
            {
               var touchList = panelSBattle.GetTouchs();
               for (int i = 0; i < touchList.Count; i++)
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

   private void DetectMouseDown(int mouse, bool isDown)
   {
      if (onMouseClick != null)
      {
         onMouseClick(mouse, isDown);
      }
   }

   private void OnMouseMove(float deltaX, float deltaY)
   {
      if (onMouseMove != null)
      {
         onMouseMove(deltaX, deltaY);
      }
   }
}
