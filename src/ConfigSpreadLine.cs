using System;

/// <summary>
/// Fields have no initializers, so any the loader leaves unset stay 0.
/// </summary>
[Serializable]
public class ConfigSpreadLine
{
    public int ID;
    public float StandSpreadInitial;
    public float StandSpreadMax;
    public float StandSpreadFireAdd;
    public float StandSpreadDecaySpeed;
    public float StandSpreadMinFactor;
    /// <summary>
    /// The crouch set repeats the stand set but has no min factor.
    /// </summary>
    public float CrouchSpreadInitial;
    public float CrouchSpreadMax;
    public float CrouchSpreadFireAdd;
    public float CrouchSpreadDecaySpeed;
    public float SpreadMovementFactor;
    public float SpreadMovementMax;
    public float SpreadMovementDecaySpeed;
    public float SpreadJumpMax;
    public float SpreadJumpDecaySpeed;
    public float SpreadYawFactor;
    public float SpreadPitchFactor;
    public float SpreadSightsFactor;
    public float SpreadDispMin;
}
