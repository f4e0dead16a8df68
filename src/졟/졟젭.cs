namespace 졟
{
    /// <summary>
    /// The scene camera modes as the spectator input code names them (see SceneCameraModeBase).
    /// </summary>
    public abstract class 졟젭
    {
        /// <summary>Turns the view by the mouse deltas (SceneCameraModeBase.SetPitchOffset).</summary>
        public void 졶(float yaw, float pitch)
        {
            ((SceneCameraModeBase)this).SetPitchOffset(yaw, pitch);
        }
    }
}
