/*
 * A gun scope zoom state machine with four states: idle, zooming in, zoomed and zooming out. Enter
 * and Exit start paired StepUpdate animations, one scaling the main camera FOV and one the
 * first-person camera. Update advances the active pair each frame, and the pair's finish callback
 * moves the state to zoomed or idle. Onhit and Break jump straight to zoomed or idle and set both
 * cameras at once. Reaching zoomed broadcasts the configured mode on game_show_gunscope; Exit and
 * Break broadcast 0.
 */
using System;

/// <summary>
/// Zoom settings: durations passed to the zoom steps, a factor whose reciprocal is the zoomed
/// main-camera scale, and a mode broadcast once zoomed.
/// </summary>
public class GunScopeParams
{
	public int ZoomMode;
	public float ZoomInTime;
	public float ZoomOutTime;
	public float ZoomFactor;
}

namespace 졶
{
	/// <summary>
	/// 狙击镜
	/// </summary>
	public partial class GunScope
	{
		protected const int STATUS_ZOOM_IN = 1;

		protected const int STATUS_ZOOM_OUT = 2;

		protected const int STATUS_ZOOMED = 3;

		protected const int STATUS_IDLE = 4;


		SWeaponBase weapon;
		GunScopeParams curParams;
		System.Action callBack;
		System.Action exitCallBack;
		EptFloat zoomInFov;
		EptFloat zoomInFov2;
		/// <summary>
		/// Starts idle, so Enter and Onhit work right after construction.
		/// </summary>
		EptInt status = (EptInt)STATUS_IDLE;
		StepUpdate zoomInStep = new StepUpdate();
		StepUpdate zoomInStep2 = new StepUpdate();
		StepUpdate zoomOutStep = new StepUpdate();
		StepUpdate zoomOutStep2 = new StepUpdate();
		public GunScope(SWeaponBase w, GunScopeParams param)
		{
			weapon = w;
			curParams = param;
			Init();
		}

		void Init()
		{
			// The in and out steps share the same two camera setters. Update runs only the pair
			// that matches the status, so only one pair moves the cameras.
			System.Action<float> HeroMainFov = SetHeroMainFOV;
			System.Action<float> ShowFullScreen = SetFullScreenPct;
			System.Action ZoomInFinished = OnzoomInFinished;

			zoomInStep.SetCallBack(HeroMainFov, ZoomInFinished);
			zoomInStep2.SetCallBack(ShowFullScreen, null);

			System.Action ZoomOutFinished = OnzoomOutFinished;
			zoomOutStep.SetCallBack(HeroMainFov, ZoomOutFinished);
			zoomOutStep2.SetCallBack(ShowFullScreen, null);
			//预先更新下数值，以防使用前，没调用SetData 取数据出问题
			SetData();
		}


		public void SetData()
		{
			// A factor at or below zero falls back to 1, which means no zoom. A factor of 3 moves
			// the main camera scale from 1 to 0.333 and back.
			float factor = curParams.ZoomFactor <= 0 ? 1 : curParams.ZoomFactor;
			zoomInFov = (EptFloat)(1 / factor);
			// The first-person camera target is the full-screen scope size divided by the normal
			// scope size.
			zoomInFov2 = (EptFloat)(GameDefine.GameConst.SCOPE_FULLSCREEN_SIZE / GameDefine.GameConst.SCOPE_SIZE);
			zoomInStep.SetData2(1, (float)zoomInFov, curParams.ZoomInTime);
			zoomInStep2.SetData2(1, (float)zoomInFov2, curParams.ZoomInTime);
			zoomOutStep.SetData2((float)zoomInFov, 1, curParams.ZoomOutTime);
			zoomOutStep2.SetData2((float)zoomInFov2, 1, curParams.ZoomOutTime);
		}

		public void Release()
		{
			zoomInStep.Release();
			zoomOutStep.Release();
			zoomInStep2.Release();
			zoomOutStep2.Release();

			// Steps, weapon and callbacks are nulled, so nothing may call this scope after
			// Release.
			zoomInStep = null;
			zoomOutStep = null;
			zoomInStep2 = null;
			zoomOutStep2 = null;
			weapon = null;
			exitCallBack = null;
			callBack = null;
		}

		public  void SetCallBack(System.Action enterCallBack, System.Action exitCallBack)
		{
			this.callBack = enterCallBack;
			this.exitCallBack = exitCallBack;
		}

		//进入Scope
		public void Enter()
		{
			// Ignored unless idle, so a second press during a zoom does not restart it.
			if ((int)status != STATUS_IDLE) return;
			status = (EptInt)STATUS_ZOOM_IN;

			zoomInStep.Start();
			zoomInStep2.Start();
			
		}

		//退出Scope
		public void Exit()
		{
			// Exit starts the zoom-out from whatever state it is in and announces mode 0 at once,
			// before the zoom-out ends.
			status = (EptInt)STATUS_ZOOM_OUT;
			zoomOutStep.Start();
			zoomOutStep2.Start();
			GameDispatcher.Dispatch<int>("game_show_gunscope", 0);
		}

		public void Onhit()
		{
			// Skips the animation: both cameras take their zoomed values and the enter callback
			// runs at once, the same end state as a finished zoom-in.
			if ((int)status != STATUS_IDLE) return;
			if (weapon.hero != null)
			{
                CameraManager.singleton.SetFOV((float)zoomInFov);
				if (weapon.hero.isFV) weapon.hero.fvCamera.SetFOV((float)zoomInFov2);
			}

			status = (EptInt)STATUS_ZOOMED;
			GameDispatcher.Dispatch<int>("game_show_gunscope", curParams.ZoomMode);

			if (callBack != null)
				callBack();
		}

		public void Break()
		{
			status = (EptInt)STATUS_IDLE;

			GameDispatcher.Dispatch<int>("game_show_gunscope", 0);
			if (weapon.hero != null)
			{
				CameraManager.singleton.SetFOV(1);
				if (weapon.hero.isFV && weapon.hero.fvCamera != null)
					weapon.hero.fvCamera.SetFOV(1);
			}
		}

		public void Update()
		{
			// Only the two transition states advance steps; zoomed and idle leave the cameras
			// where they are.
			if ((int)status == STATUS_ZOOM_IN)
			{
				zoomInStep.Update();
				zoomInStep2.Update();
			}
			else if ((int)status == STATUS_ZOOM_OUT)
			{
				zoomOutStep.Update();
				zoomOutStep2.Update();
			}
		}

		public bool IsTransition
		{
			// True only while zooming in; isTransitioning also counts zooming out.
			get { return (int)status == STATUS_ZOOM_IN; }
		}

		public bool IsZoomOut
		{
			// True while zoomed or while zooming out.
			get { return (int)status == STATUS_ZOOMED || (int)status == STATUS_ZOOM_OUT; }
		}

		public bool isTransitioning
		{
			get { return (int)status == STATUS_ZOOM_IN || (int)status == STATUS_ZOOM_OUT; }
		}

		public bool InZoomEnd
		{
			get { return (int)status == STATUS_ZOOMED; }
		}

		public bool isZooming
		{
			// True in any non-idle state. The sniper uses it for its speed flag and to decide
			// whether a close has anything to do.
			get { return (int)status == STATUS_ZOOM_IN || (int)status == STATUS_ZOOM_OUT || (int)status == STATUS_ZOOMED; }
		}

		public bool IsIdle
		{
			get { return (int)status == STATUS_IDLE; }
		}

		public GunScopeParams CurParams
		{
			get { return curParams; }
		}

		void SetHeroMainFOV(float fov)
		{
			if (weapon.hero != null)
			{
                CameraManager.singleton.SetFOV(fov);
			}
		}

		void SetFullScreenPct(float fov)
		{
			if (weapon.hero != null && weapon.hero.isFV)
			{
				weapon.hero.fvCamera.SetFOV(fov);
			}
		}

		/// <summary>
		/// Called by zoomInStep when it completes.
		/// </summary>
		void OnzoomInFinished()
		{
			status = (EptInt)STATUS_ZOOMED;
			GameDispatcher.Dispatch<int>("game_show_gunscope", curParams.ZoomMode);

			if (callBack != null)
				callBack();
		}

		void OnzoomOutFinished()
		{
			// No broadcast here, since Exit already sent 0.
			status = (EptInt)STATUS_IDLE;
			if (exitCallBack != null)
				exitCallBack();
		}
	}
}
