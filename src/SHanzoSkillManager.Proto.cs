/// <summary>
/// The charge (power on / off) steps under the names the battle entry code (WorldManager) uses.
/// </summary>
partial class SHanzoSkillManager
{
    public void 젓() { PlayPowerOnStartAnim(); }

    public void 졶(float time) { SetPowerOnStartTime(time); }

    public void 졟(float time) { SetPowerOffTime(time); }
}
