namespace ULogic
{
    /// <summary>
    /// The slots a hero keeps its servants in (HeroBase.GetServant takes the slot number).
    /// </summary>
    public enum EServantSlot
    {
        /// <summary>A shield or barrier the hero holds up; hits on it go to the servant.</summary>
        Shield = 0,
    }
}
