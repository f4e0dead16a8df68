/// <summary>
/// Makes the weapon model manager build a WeaponModelUnitRevolver as its model unit.
/// </summary>
public class SMccreeWeaponModelUnitManager : SWeaponModelUnitManager
{
    protected override WeaponModelUnit GetModelUnitInstance()
    {
        return new WeaponModelUnitRevolver();
    }
}
