/// <summary>
/// 负责输入
/// </summary>
using UnityEngine;
using System;

internal class HeroModelUnitInputReceiver : IManager
{
    /// <summary>
    /// The events below are raised from Update; a null handler is skipped.
    /// </summary>
    public System.Action onJumpOrStand;
    public System.Action onStand;
    public System.Action onCrouch;

    //mouse
    public System.Action<bool> onRun;
    public System.Action<float, float> onTurnToFace;
    public System.Action<int, bool> onFire;
    /// <summary>Touch firing starts or stops; the right mouse button (aim) goes down or up.</summary>
    public System.Action<bool> onChangeAttackState;
    public System.Action onAimKey;
    public System.Action onAimUpKey;
    /// <summary>
    /// Last frame's normalized move direction, also returned by GetTurnMove. Update compares
    /// against it to detect starts, stops and left-right reversals.
    /// </summary>
    private Vector3 TurnMove;


    private bool _isInFiring = false;

    // [配置项]鼠标控制灵敏度
    private float m_MouseSensitivityX = 2.5f;
    private float m_MouseSensitivityY = 2.5f;
    /// <summary>
    /// Sideways speed factor. It restarts from the hero config on each left-right reversal and then
    /// grows while the horizontal key is held.
    /// </summary>
    private float HorizontalSpeed = 1.0F;
    public HeroModelUnitInputReceiver()
    {
        m_MouseSensitivityX = SGlobalConfig.gameSetting.DefaultMouseSensitivityX;
        m_MouseSensitivityY = SGlobalConfig.gameSetting.DefaultMouseSensitivityY;
    }

    public void Update()
    {
        // Sensitivities are reloaded whenever the setting changes, so a new value applies on the
        // next frame.
        if (m_MouseSensitivityX != SGlobalConfig.gameSetting.DefaultMouseSensitivityX)
        {
            m_MouseSensitivityX = SGlobalConfig.gameSetting.DefaultMouseSensitivityX;
        }
        if (m_MouseSensitivityY != SGlobalConfig.gameSetting.DefaultMouseSensitivityY)
        {
            m_MouseSensitivityY = SGlobalConfig.gameSetting.DefaultMouseSensitivityY;
        }
        PanelRaise panelRaise = UIManager.GetPanel<PanelRaise>();
        // While PanelRaise is open, all input is ignored, including the firing-state tracking
        // below.
        if (panelRaise != null && panelRaise.IsOpen())
        {
            return;
        }
        bool wasInFiring = _isInFiring;
        _isInFiring = IsInFiring();
        if (wasInFiring != _isInFiring && onChangeAttackState != null)
        {
            onChangeAttackState(_isInFiring);
        }

        //移动
        float h = UnityEngine.Input.GetAxisRaw("Horizontal");
        float v = UnityEngine.Input.GetAxisRaw("Vertical");
        Vector3 move = Vector3.forward * v + Vector3.right * h;
        // Keyboard axes win; only when both are zero is the on-screen battle panel direction used.
        if (move.z == 0 && move.x == 0 && UIManager.IsOpen<PanelSBattle>())
        {
            move = UIManager.GetPanel<PanelSBattle>().GetDir();
        }
        // The speed factor is reset when x starts from zero or changes sign, for example from -1
        // to 1.
        if ((TurnMove.x <= 0 && move.x > 0) || (TurnMove.x >= 0 && move.x < 0))
        {
            HorizontalSpeed = HeroMain.singleton.heroCfg.LRMoveSpeedAdd;
        }
        // Only the raw keyboard axis drives the growth. The factor never drops below 1 and then
        // scales x.
        if (h != 0)
        {
            HorizontalSpeed += HeroMain.singleton.heroCfg.LRMoveSpeedAcc * Time.smoothDeltaTime;
            if (HorizontalSpeed < 1)
            {
                HorizontalSpeed = 1;
            }
            move.x = move.x * HorizontalSpeed;
        }
        // Normalizing after scaling x only tilts the direction sideways. Example: h = 1, v = 1 and
        // a factor of 2 give (2,0,1), which normalizes to about (0.89, 0, 0.45).
        move.Normalize();
        // onRun(true) fires when movement starts from zero, and onRun(false) when it drops back to
        // zero.
        if (move == Vector3.zero && GetTurnMove() != Vector3.zero)
        {
            TriggerMoveStartEvt(false);
        }
        else if (GetTurnMove() == Vector3.zero && move != Vector3.zero)
        {
            TriggerMoveStartEvt(true);
        }
        TurnMove = move;
        //按键
        if (InputController.GetKeyDown(SGameSetting.KeyCode_Jump))
        {
            TriggerJumpOrStandEvt();
        }
        if (InputController.GetKeyDown(SGameSetting.KeyCode_Crouch))
        {
            TriggerCrouchEvt();
        }
        else if (InputController.GetKeyUp(SGameSetting.KeyCode_Crouch))
        {
            TriggerStandEvt();
        }
        //射击，视角旋转
        float mouse_x = UnityEngine.Input.GetAxis("Mouse X");
        float mouse_y = UnityEngine.Input.GetAxis("Mouse Y");
        if (mouse_x != 0 || mouse_y != 0)
        {
            // Mouse look is skipped while any touch is active.
            if (!IsInFiring())
            {
                mouse_x = mouse_x * m_MouseSensitivityX;
                mouse_y = mouse_y * m_MouseSensitivityY;
                TriggerTurnToFaceEvt(mouse_x, mouse_y);
                HeroMain.singleton.SetLastAction(ActionType.MOVE_MOUSE);
            }
        }
        // Mouse buttons 0 and 1 are checked each frame; _TriggerFire raises the aim events for
        // button 1 only.
        for (int i = 0; i <= 1; i++)
        {
            if (InputController.GetMouseButtonDown(i))
            {
                _TriggerFire(i, true);
            }
            else if (InputController.GetMouseButtonUp(i))
            {
                _TriggerFire(i, false);
            }
        }
    }

    bool IsInFiring()
    {
        // In the editor, firing means any battle panel touch not yet ended. If the panel or its
        // touch list is missing, the device touch count is used instead.
        if (Application.isEditor)
        {
            PanelSBattle ui_Battle = UIManager.GetPanel<PanelSBattle>();
            if (ui_Battle != null && ui_Battle.GetTouchs() != null)
            {
                System.Collections.Generic.List<MyTouch> touchs = ui_Battle.GetTouchs();
                int _Count = touchs.Count;
                for (int i = 0; i < _Count; ++i)
                {
                    if (touchs[i].phase != TouchPhase.Ended)
                    {
                        return true;
                    }
                }
                return false;
            }
        }
        return Input.touchCount > 0;
    }

    private void _TriggerFire(int mouseKey, bool pressed)
    {
        if (onFire != null)
        {
            onFire(mouseKey, pressed);
        }
        // A press selects onAimKey and a release selects onAimUpKey.
        System.Action onAim = pressed ? onAimKey : onAimUpKey;
        if (mouseKey == 1 && onAim != null)
        {
            onAim();
        }
    }

    private void TriggerMoveStartEvt(bool bo)
    {
        if (onRun != null)
        {
            onRun.Invoke(bo);
        }
    }

    private void TriggerTurnToFaceEvt(float rotX, float rotY)
    {
        if (onTurnToFace != null)
        {
            if (HeroMain.singleton.m_gunScope != null)
            {
                global::졶.GunScope hss = HeroMain.singleton.m_gunScope;
                // Once the scope has finished zooming in, turn speed is divided by the zoom
                // factor; a factor of 4 turns at a quarter of the speed.
                float scale = hss.InZoomEnd ? 1f / hss.CurParams.ZoomFactor : 1f;
                rotX *= scale;
                rotY *= scale;
            }
            onTurnToFace.Invoke(rotX, rotY);

        }
    }

    private void TriggerJumpOrStandEvt()
    {
        if (onJumpOrStand != null)
        {
            onJumpOrStand.Invoke();
        }
    }

    private void TriggerCrouchEvt()
    {
        if (onCrouch != null)
        {
            onCrouch.Invoke();
        }
    }

    private void TriggerStandEvt()
    {
        if (onStand != null)
        {
            onStand.Invoke();
        }
    }


    #region IManager impls
    public void Reset()
    {

    }

    public void Release()
    {
    }

    #endregion

    public Vector3 GetTurnMove()
    {
        return this.TurnMove;
    }
}
