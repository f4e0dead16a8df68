namespace GameModules
{
    /// <summary>
    /// Completes once the player is in a battle, and marks the guide as having entered it.
    /// </summary>
    class GuideEnterBattle : GameLogic.GuideStep
    {
        protected override void OnStart()
        {
        }

        protected override void OnEnd()
        {
        }

        protected override void Update()
        {
            if (m_line != null && UIManager.IsBattle())
            {
                GuideManager.m_isEnterBattle = true;
                Complete();
            }
        }
    }
}
