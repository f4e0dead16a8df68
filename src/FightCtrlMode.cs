/// <summary>
/// How a melee unit is driven: by the fire button (default) or by the fight key (KeyF).
/// </summary>
public enum FightCtrlMode
{
    Mouse,
    KeyF,
}
