/*
 * Turns keyboard, mouse and touch input into pitch, yaw and motion for one spectator model unit.
 * Init creates a KeyboardListener, binds its callbacks and registers it in a private manager. Each
 * Update first updates the listener, then reads its latest direction and queues a frame-scaled
 * move on the unit. Look deltas are folded into a pitch kept between -90 and 90 degrees, while yaw
 * is passed through unchanged.
 */
using UnityEngine;

public class FreeSpectatorModelUnitCtrl : IManager
{
   protected InterfaceManager m_im;

   protected FreeSpectator m_freeSpectator;
   protected FreeSpectatorModelUnit m_modelUnit;

   private 졟.KeyboardListener m_keyboardListener;

   public void Init(FreeSpectator freeSpectator, FreeSpectatorModelUnit modelUnit)
   {
      m_im = new InterfaceManager();

      m_freeSpectator = freeSpectator;
      m_modelUnit = modelUnit;


      m_keyboardListener = new 졟.KeyboardListener();
      m_keyboardListener.onLook = OnLook;
      m_keyboardListener.onMove = OnMove;
      m_keyboardListener.onJump = OnJump;
      m_keyboardListener.onCrounch = OnCrounch;
      m_keyboardListener.onStopCrounch = OnStopCrounch;

      m_im.Register(m_keyboardListener);
   }

   public void Update()
   {
      m_im.Update();

      OnMoveDir();
   }

   public void Release()
   {

      m_im.Release();
      m_modelUnit.Release();
   }

   public void Reset()
   {
      m_im.Reset();
   }
   private void OnMove(bool val) { }
   protected virtual void OnLook(float deltaX, float deltaY)
   {
      // A positive deltaY lowers the stored angle. For example, a stored x of 350 with deltaY 5
      // gives 345, which the wrap below turns into -15.
      float endX = this.modelUnit.sceneCameraTargetLocalEuler.x - deltaY;

      // 角度在[0,360)范围 ,  [0,180]那边是低头, [180,360)这边是抬头

      if (endX > 180)
      {        // "抬头"方向转换成[-180, 0)
         endX -= 360;
      }
      else if (endX < -180)
      {     // "低头"方向转换 [-180, 360)位置

         endX += 360;
      }

      if (endX > 90)
      {        // 玩家最大能低头的幅度
         endX = 90;
      }
      else if (endX < -90)
      {     // 玩家最大能抬头的幅度
         endX = -90;
      }

      endX = Mathf.Clamp(endX, -90, 90);

      this.modelUnit.LookRotate(endX, deltaX);
   }

   public virtual void TouchLookRotate(float pitch, float yaw)
   {
      // The arguments are swapped: yaw becomes the horizontal delta and negated pitch becomes
      // deltaY, so the stored angle rises by pitch degrees.
      OnLook(yaw, -pitch);
   }
   private void OnMouseClick(int mouse, bool isDown) { }
   private void OnJump() { }
   private void OnCrounch()
   {
   }

   private void OnStopCrounch()
   {
   }
   /**
    * 输入的移动方向的事件回调处理
    */
   private void OnMoveDir()
   {
      // The listener's direction is local, with z forward and x right. Adding the camera target's
      // forward y times z tilts forward motion with the view; for example, looking 30 degrees down
      // gives a forward y of -0.5, so moving forward also descends.
      Vector3 dir = m_keyboardListener.moveDir;       // 模型的移动方向
      // 让人物和镜头处于一个平面运动
      dir += new Vector3(0, this.modelUnit.sceneCameraTargetForward.y * dir.z, 0);

      //时间的问题
      dir = dir * this.moveSpeed * Time.smoothDeltaTime;

      // The direction is scaled by 9 units per second times the smoothed frame time, then turned
      // into world space by the unit.
      this.modelUnit.Move(dir, true);

   }

   public float moveSpeed { get { return 9f; } }

   private FreeSpectatorModelUnit modelUnit
   {
      get { return m_modelUnit; }
   }

}
