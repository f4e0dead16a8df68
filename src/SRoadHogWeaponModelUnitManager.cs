/// <summary>
/// Supplies WeaponModelUnitRoadHog as this manager's model unit instance.
/// </summary>
public class SRoadHogWeaponModelUnitManager : SWeaponModelUnitManager
{
	protected override WeaponModelUnit GetModelUnitInstance()
	{
		return new WeaponModelUnitRoadHog();
	}
}
