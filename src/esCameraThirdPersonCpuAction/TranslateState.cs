namespace esCameraThirdPersonCpuAction
{
    /// <summary>
    /// Stage of the death-follow view transfer in ThirdPersonCameraAction.
    /// </summary>
    internal enum TranslateState
    {
        None,
    }
}
