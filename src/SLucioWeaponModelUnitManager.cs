/// <summary>
/// Weapon model unit manager that creates WeaponModelUnitLucio instances in place of the base model
/// unit.
/// </summary>
public class SLucioWeaponModelUnitManager : SWeaponModelUnitManager
{
    protected override WeaponModelUnit GetModelUnitInstance()
    {
        return new WeaponModelUnitLucio();
    }
}
